/*
 * Switches main-menu panels through a lookup from TypeMainMenuPanel to panel object. Every click
 * except ClickNoStars hides all of them first and then shows one. The no-stars panel is toggled on
 * its own, over whatever is showing. The main buttons stay hidden until waitButtonsTimer seconds
 * of scaled time have passed. When Game.isBackFromMission is set, the next Update opens the
 * missions panel and clears the flag.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System.Linq;

public class MainMenuUI : MonoBehaviour {

	public Text version;
	public GameObject panelMain;
	public GameObject panelReserch;
	public GameObject panelMissions;
	public GameObject panelLoading;
	public GameObject panelNoStars;

	[SerializeField]
	private float waitButtonsTimer= 3.0f;

	private Dictionary<TypeMainMenuPanel, GameObject> panel;

	[SerializeField]
	private GameObject mainButtonsPanel;
	private float timer;

	public void Awake()
	{
		version.text = string.Format( "Version: {0}", Application.version);

		panel = new Dictionary<TypeMainMenuPanel, GameObject> () 
		{
			{TypeMainMenuPanel.MAIN, panelMain},
			{TypeMainMenuPanel.RESERCH, panelReserch},
			{TypeMainMenuPanel.LOADING, panelLoading},
			{TypeMainMenuPanel.MISSIONS, panelMissions},
			{TypeMainMenuPanel.NO_STARS, panelNoStars}
		};

		timer = 0.0f;

		if (mainButtonsPanel) 
		{
			// timer is 0 here, so the buttons start hidden unless waitButtonsTimer is 0 or less.
			mainButtonsPanel.SetActive(timer >= waitButtonsTimer);
		}

		ClickMain ();
	}

	void Update()
	{
		if (mainButtonsPanel) 
		{
			// Counting stops just past the wait, so timer stays bounded and the buttons remain
			// visible.
			if (timer <= waitButtonsTimer) 
			{
				timer += Time.deltaTime;
			}
			mainButtonsPanel.SetActive(timer >= waitButtonsTimer);
		}

		if (Game.isBackFromMission) 
		{
			ClickGame ();
			Game.isBackFromMission = false;
		}
	}

	private void ResetAllPanel()
	{
		// Hides every mapped panel, the no-stars panel included.
		panel.ToList().ForEach(x =>
		{
			x.Value.SetActive(false);
		});
	}

	public void ClickMain()
	{
		ResetAllPanel ();
		panel [TypeMainMenuPanel.MAIN].SetActive (true);
	}

	public void ClickGame()
	{
		ResetAllPanel ();
		panel [TypeMainMenuPanel.MISSIONS].SetActive (true);
	}

	public void ClickReserch()
	{
		ResetAllPanel ();
		panel [TypeMainMenuPanel.RESERCH].SetActive (true);
	}

	public void ClickNoStars(bool state)
	{
		panel [TypeMainMenuPanel.NO_STARS].SetActive (state);
	}

	public void ClickLoading()
	{
		ResetAllPanel ();
		panel [TypeMainMenuPanel.LOADING].SetActive (true);
		// Turning on the Loading component's flag makes it save Game parameters on its next
		// Update.
		panel [TypeMainMenuPanel.LOADING].GetComponent<Loading>().ShowLoading(true);
	}

	public void ClickExit()
	{
		Application.Quit ();
	}

	public void ClickPreviousMissions()
	{
		ResetAllPanel ();
		panel [TypeMainMenuPanel.MISSIONS].SetActive (true);
	}
}
