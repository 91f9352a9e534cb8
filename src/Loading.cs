/*
 * Keeps the loading panel's label in step with Game.current_scene and isLastLevel each frame, and
 * calls Game.SaveParameters once on the frame after ShowLoading(true).
 */
using UnityEngine.UI;
using UnityEngine;

public class Loading : MonoBehaviour {

	private bool state;
	string s = string.Empty;
	public Text loading;
	public bool isLastLevel = false;
	public void ShowLoading(bool state)
	{
		this.state = state;
	}

	void Update()
	{
		if (loading) 
		{
			if (Game.current_scene > 0) 
			{
				s = string.Format ("LEVEL {0}\n\nLOADING", Game.current_scene.ToString ());
			} 
			else if (isLastLevel) 
			{
				s = "TO BE CONTINUED";
			}
			else
			{
				s = "LOADING";
			}
			// Assigns the text only when it differs, so an unchanged label is not reset every
			// frame.
			if (loading.text != s) 
			{
				loading.text = s;
			}
		}

		if (state) 
		{
			Game.SaveParameters ();

			// Clearing the flag makes the save happen once per ShowLoading(true) call.
			state = false;
		}
	}
}
