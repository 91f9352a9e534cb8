/*
 * Sets Game.current_tower to its type on click, and each frame shows its aura only while that type
 * is selected.
 */
using UnityEngine.UI;
using UnityEngine;

public class TowerButton : MonoBehaviour {

	public TypeTower type_tower;
	public GameObject aura;

	void Update () 
	{
		if (aura) 
		{
			aura.SetActive (Game.current_tower == type_tower);
		}
	}
	public void Click ()
	{
		Game.current_tower = type_tower;
	}
}
