/*
 * Runs the in-mission HUD and decides victory. Each frame it shows the chosen speed, the overall
 * wave number across every SpawnManager in the scene, and Game.gold. Each fixed step it waits
 * until no object is tagged "enemy" and every spawner reports endSpawn, then counts down three
 * seconds of fixed time. If the HeadquatersAI still has health at that point, it stops time, opens
 * the win panel once and credits the star reward to Game. The button handlers toggle speed, pause,
 * open the menu, restart or leave, and they restore Time.timeScale from the locally kept
 * multiplier.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameUI : MonoBehaviour {

	public GameObject panelWinLose;
	public GameObject panelBackToMainMenu;
	public GameObject panelLoadScreen;

	public Text win_lose_text;
	public Text reward_stars;

	/// <summary>
	/// Speed picked by the player, 1 or time_scaler. It is kept apart from Time.timeScale so that
	/// unpausing or closing the menu can bring back the chosen speed instead of 1.
	/// </summary>
	private int time_scale = 1;

	public Text time_scale_text;
	public Text base_health;

	public Text current_wave,gold;

	private List<SpawnManager> spawnList;
	/// <summary>
	/// Seconds of fixed time to wait after the field is clear before the result is judged.
	/// </summary>
	private float timer_to_win = 3.0f;

	private int count_all_waves;
	private int shown_wave;

	private const int time_scaler = 2;
	public Image imagePause, imagePlay;

	private bool win = false;
	private bool showed = false;

	void Start ()
	{
		panelWinLose.SetActive(false);

		spawnList = new List<SpawnManager> (FindObjectsOfType<SpawnManager> ());

		foreach (SpawnManager s in spawnList)
		{
			// Total waves over all spawners, used as the denominator and the cap of the wave
			// display.
			count_all_waves += s.waves.Length;
		}

		panelLoadScreen.gameObject.SetActive(false);
		panelBackToMainMenu.SetActive(false);

		imagePause.gameObject.SetActive (true);
	}

	void Update ()
	{
		time_scale_text.text = string.Format("speed: x{0}", time_scale);
		int wave_sum = 0;
		shown_wave = 0;
		// Adds each spawner's current wave index in list order and shows one more than the running
		// sum, capped at the total. For example, two spawners of 3 waves at indices 2 and 1 give a
		// sum of 3 and show "wave: 4/6".
		foreach (SpawnManager spawn in spawnList)
		{
			wave_sum += spawn.index_current_wave;
			if (wave_sum < count_all_waves) 
			{
				shown_wave = wave_sum + 1;
			}
			else
			{
				shown_wave = count_all_waves;
			}
		}
		current_wave.text = string.Format ("wave: {0}/{1}", shown_wave, count_all_waves);
		gold.text = string.Format("gold: {0}", Game.gold);
	}

	void FixedUpdate ()
	{
		List<GameObject> enemies = new List<GameObject> (GameObject.FindGameObjectsWithTag ("enemy"));
		if (enemies.Count > 0) 
		{
			return;
		}
		foreach (SpawnManager spawn in spawnList)
		{
			if (!spawn.endSpawn)
			{
				return;
			}
		}

		// The countdown only starts once the field is clear and spawning has ended; until then
		// each step returns early.
		if (timer_to_win > 0.0f) 
		{
			timer_to_win -= Time.fixedDeltaTime;
			return;
		}

		var hqAI = FindObjectOfType<HeadquatersAI> (); 
		if (hqAI.current_health > 0)
		{
			// showed keeps the reward from being credited again on later fixed steps.
			if (showed) 
			{
				return;
			}

			Time.timeScale = 0.0f;
			win = true;
			panelWinLose.SetActive (true);

			win_lose_text.text = "WIN";
			win_lose_text.color = Color.green;

			// The full reward is given only when the finished scene is one past the furthest
			// opened level, that is, a first clear. With current_scene 4 and a multiplier of 1.5,
			// that is round(6) = 6 stars. A replay gives 1 star.
			if (Game.opening_level+ 1 == Game.current_scene) 
			{
				ShowEndLevelInfo(hqAI, Mathf.RoundToInt(Game.current_scene * Game.starsMultipler));
			}
			else
			{
				ShowEndLevelInfo(hqAI, 1);
			}
			showed = true;
		}
		else
		{
			// A destroyed HQ clears win, which leaves the speed button usable, and opens no panel.
			win = false;
		}
	}

	private void ShowEndLevelInfo( HeadquatersAI hqAI, int countStars)
	{
		if (hqAI.current_health == hqAI.health) 
		{
			reward_stars.text = string.Format( "YOUR HQ 100%" + "\n" + "YOUR REWARD: {0} STARS", countStars);
		}
		else 
		{
			// A damaged HQ cuts the reward to 70%, rounded. For example, 6 stars become round(4.2)
			// = 4.
			var percent = Mathf.RoundToInt( (hqAI.current_health / hqAI.health) * 100.0f);

			countStars = Mathf.RoundToInt(countStars * 0.7f);
			reward_stars.text = string.Format( "YOUR HQ {0}%\nYOUR REWARD: {1} STARS", percent, countStars);
		}

		Game.stars += countStars;
		Game.stars_drive += countStars;
		// Raises opening_level to this scene and never lowers it, which unlocks the next mission
		// button.
		Game.opening_level = Game.opening_level <= Game.current_scene ? Game.current_scene : Game.opening_level;
	}

	public void ClickTimeScale()
	{
		// After a win, the speed button is ignored so that Time.timeScale stays at 0.
		if (win) 
		{
			return;
		}
		switch (time_scale) 
		{
		case 1:
			time_scale = time_scaler;
			break;
		case time_scaler:
			time_scale = 1;
			break;
		default:
			break;
		}

		Time.timeScale = time_scale;
	}

	public void ClickPause()
	{
		// Hides both icons first so that exactly one is shown afterwards: play while paused, pause
		// while running.
		imagePlay.gameObject.SetActive (false);
		imagePause.gameObject.SetActive (false);

		if (Time.timeScale != 0.0f) 
		{
			Time.timeScale = 0.0f;

			imagePlay.gameObject.SetActive (true);
		}
		else
		{
			Time.timeScale = time_scale;
						
			imagePause.gameObject.SetActive (true);
		}
	}

	public void ClickMenu()
	{
		Time.timeScale = 0.0f;
		panelBackToMainMenu.SetActive (true);
	}

	public void ClickContinue()
	{
		Time.timeScale = time_scale;
		panelBackToMainMenu.SetActive (false);
	}

	public void ClickRestart()
	{
		// The multiplier is reset after the load starts so that the reloaded scene runs at normal
		// speed.
		SceneManager.LoadSceneAsync (Game.current_scene, LoadSceneMode.Single);

		time_scale = 1;
		Time.timeScale = 1.0f;
	}

	public void ClickBackToMainMenu()
	{
		var adShow = FindObjectOfType<AD>();
		if (adShow != null) 
		{
			adShow.Show ();
		}
		// Shows the loading screen and sets isBackFromMission so that the main menu opens straight
		// on the missions panel.
		panelLoadScreen.gameObject.SetActive (true);
		Game.isBackFromMission = true;

		SceneManager.LoadSceneAsync (Game.main_scene, LoadSceneMode.Single);

		time_scale = 1;
		Time.timeScale = 1.0f;
	}
}
