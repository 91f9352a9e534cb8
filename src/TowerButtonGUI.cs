/*
 * Acts as a build button. It buys a tower of type_tower at the spot held in Game.selected_unit, or
 * plays an error sound when the prefab's cost exceeds Game.gold.
 */
using UnityEngine.UI;
using UnityEngine;

public class TowerButtonGUI : MonoBehaviour {

	private Game g;
	private Tools tools;

	public TypeTower type_tower;

	public AudioClip clipErrorClick;
	public AudioClip clipClick;
	private void Start()
	{
		g = FindObjectOfType<Game> ();
		// Adds a Tools component at start, through which both click sounds are played.
		tools = gameObject.AddComponent<Tools> ();
	}

	public void Click ()
	{
		GameObject tower_go = g.tower_prefab [type_tower];

		TowerAI t = tower_go.GetComponent<TowerAI> ();
		if (t.cost > Game.gold) 
		{
			tools.CreateAudioSource ("errorClick", 300, 3, clipErrorClick, false, true, true);
			return;
		}

		// With nothing selected, nothing is built, no gold is taken and no sound plays.
		if (Game.selected_unit) 
		{
			tools.CreateAudioSource ("instalClick", 300, 3, clipClick, false, true, true);

			// Spawns the tower at the selected object's pose before destroying it. It then clears
			// the selection so that another click cannot build there again.
			Instantiate (tower_go, Game.selected_unit.transform.position, Game.selected_unit.transform.rotation);
			Destroy (Game.selected_unit);
			Game.selected_unit = null;

			// remove money
			Game.gold -= t.cost;
		}
	}
}
