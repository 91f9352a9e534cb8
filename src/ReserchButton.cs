/*
 * Acts as one step of a research ladder for the current tower. Each frame it reads the stored
 * level for its research type and marks its own level as done (green), next to buy (yellow) or out
 * of reach (red, with the lock shown). A click publishes its level, type and cost to Game for the
 * Reserch panel to preview and buy.
 */
using UnityEngine.UI;
using UnityEngine;

public class ReserchButton : MonoBehaviour {

	public Game.TypeReserch type_reserch;
	public int level;
	public int cost;
	public string key;
	private int current_reserch_level;

	public Image aura;
	private Color auraColor;

	public Image lockImage;

	void Update () 
	{
		key = Game.currentTowerKey + Game.reserch_key [type_reserch];
		current_reserch_level = Game.GetCurrentLvlFromResearchKey (key);

		// With a current level of 2, buttons 1 and 2 are green, 3 is yellow, and 4 and above are
		// red and locked.
		if (level <= current_reserch_level) 
		{
			auraColor = Color.green;
			lockImage.gameObject.SetActive (false);
		}
		if (level == (current_reserch_level + 1)) 
		{
			auraColor = Color.yellow;
			lockImage.gameObject.SetActive (false);
		}
		if (level > (current_reserch_level + 1))
		{
			auraColor = Color.red;
			lockImage.gameObject.SetActive (true);
		}
		aura.color = auraColor;		
	}

	/// <summary>
	/// Any button can be clicked; Reserch.Upgrade refuses levels that are not next in line.
	/// </summary>
	public void ButtonClick()
	{
		Game.button_reserch_level = level;
		Game.current_reserch = type_reserch;
		Game.reserch_cost = cost;
	}
}
