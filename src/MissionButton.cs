/*
 * Acts as a level-select button. Each frame it unlocks itself when id_button is at most one past
 * Game.opening_level. When clicked while unlocked, it sets Game.current_scene and loads the scene
 * with build index id_level.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MissionButton : MonoBehaviour {

	public int id_button;
	public int id_level;
	public Button this_button;
	public Image lock_image;
	public bool locked = true;

	void Start () 
	{
		this_button = gameObject.GetComponent<Button> ();
	}

	void Update () 
	{
		// With opening_level 3, buttons with id up to 4 are unlocked and higher ones are locked.
		if (id_button <= Game.opening_level+1) 
		{
			this_button.interactable = true;

			locked = false;

			lock_image.enabled = false;
		}
		else 
		{
			this_button.interactable = false;

			locked = true;

			lock_image.enabled = true;
		}
	}

	public void Click()
	{
		if (locked) return;

		Game.current_scene = id_level;

		SceneManager.LoadSceneAsync (id_level, LoadSceneMode.Single);
	}
}
