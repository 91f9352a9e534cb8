/*
 * Gives a single action that quits the application.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class PanelNotConnectionManager : MonoBehaviour 
{	
	public void ExitApp()
	{
		Application.Quit();
	}
}
