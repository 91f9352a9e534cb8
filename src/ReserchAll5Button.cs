/*
 * Acts as a single-level button for one research type of the current tower. Each frame it reads
 * the stored level for its key and tints its aura. A click selects level 1 with its cost for the
 * Reserch panel to preview and buy.
 */
using UnityEngine.UI;
using UnityEngine;

public class ReserchAll5Button : MonoBehaviour {

	public Game.TypeReserch type_reserch;
	public int cost;
	public string key;
	private int current_reserch_level;
	private int level = 1;

	public Image aura;
	private Color auraColor;

	void Start () 
	{
	}
	
	void Update () 
	{
		key = Game.currentTowerKey + Game.reserch_key [type_reserch];
		current_reserch_level = Game.GetCurrentLvlFromResearchKey (key);

		UpdateAura ();
	}

	public void UpdateAura()
	{
		// Turns green from level 1 upward and yellow at level 0. A negative level keeps the
		// previous colour, which starts as the default all-zero Color.
		if (level <= current_reserch_level) 
		{
			auraColor = Color.green;
		}
		if (level == (current_reserch_level + 1)) 
		{
			auraColor = Color.yellow;
		}
		aura.color = auraColor;		
	}

	public void ButtonClick()
	{
		// Publishes level 1, this type and this cost, which Reserch.Upgrade and its preview read.
		Game.button_reserch_level = level;
		Game.current_reserch = type_reserch;
		Game.reserch_cost = cost;
	}
}
