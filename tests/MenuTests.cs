/*
 * Drives the main menu through clicks and frames, then checks what it shows, what it charges in
 * stars and what it saves. NewStart is shared with the level tests. It ends the previous run,
 * clears the prefs, resets the static time scale and ad result that other tests change, and then
 * starts the host. Text and Shown find scene objects by name.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The main menu's jobs, through the example's scenes as a player clicks them.</summary>
public class MenuTests
{
	/// <summary>A new player's first start: the run before ends (and saves) first.</summary>
	internal static void NewStart()
	{
		// Quit runs before DeleteAll, so whatever the ending run stores in PlayerPrefs is wiped as
		// well.
		Application.Quit();
		PlayerPrefs.DeleteAll();
		// Other tests leave time paused or sped up, and one leaves ads skipped.
		Time.timeScale = 1f;
		Advertisement.result = ShowResult.Finished;
		Host.Start();
	}

	internal static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	internal static bool Shown(string name)
	{
		// GameObject.Find returns only active objects, so a hidden panel or button counts as not
		// shown.
		return GameObject.Find(name) != null;
	}

	static void OpenResearch()
	{
		NewStart();
		Player.Run(3.1f);
		Host.Click("Research");
	}

	[Fact]
	public void StartLoadsProgressShowsVersionThenButtonsMusicAndColours()
	{
		NewStart();
		Assert.Equal(10, Game.stars);
		Assert.Equal(0, Game.opening_level);
		Assert.Equal("Version: " + Application.version, Text("version"));
		Assert.True(GameObject.Find("Music").GetComponent<AudioSource>().isPlaying);
		// Play is hidden at 2.9 s and shown by 3.1 s. Its normal colour is red at 4.2 s and yellow
		// at 5.2 s.
		Player.Run(2.9f);
		Assert.False(Shown("Play"));
		Player.Run(0.2f);
		Assert.True(Shown("Play"));
		var play = GameObject.Find("Play").GetComponent<Button>();
		Player.Run(1.1f);
		Assert.Equal(Color.red, play.colors.normalColor);
		Player.Run(1f);
		Assert.Equal(Color.yellow, play.colors.normalColor);
	}

	[Fact]
	public void MenuSwitchesPanelsAndExitSavesForTheNextStart()
	{
		NewStart();
		Player.Run(3.1f);
		Host.Click("Research");
		Assert.True(Shown("Upgrade"));
		Assert.False(Shown("Play"));
		Host.Click("ResearchBack");
		Host.Click("Play");
		Assert.True(Shown("Mission1"));
		Assert.False(Shown("Research"));
		Host.Click("MissionsBack");
		Assert.True(Shown("Research"));

		Game.stars = 33;
		Host.Click("Exit");
		// Stars are zeroed and the host starts again without DeleteAll, so getting 33 back proves
		// the value was read from PlayerPrefs.
		Assert.False(Player.running);
		Game.stars = 0;
		Host.Start();
		Assert.Equal(33, Game.stars);
	}

	[Fact]
	public void MissionOneShowsLoadingSavesAndLoadsLevelOne()
	{
		NewStart();
		Player.Run(3.1f);
		Host.Click("Play");
		Host.Click("Mission2");
		// Mission2 is locked for a new player, so clicking it leaves the mission panel open.
		Assert.True(Shown("Mission1"));

		Game.stars = 21;
		Host.Click("Mission1");
		// These checks run before any frame. LoadParameters then reads back the 21 stars that the
		// click saved.
		Assert.Contains("loading: LEVEL 1  LOADING", Host.screen);
		Assert.Equal(1, Game.current_scene);
		Assert.Null(Object.FindObjectOfType<MainMenuUI>());
		Game.stars = 0;
		Game.LoadParameters();
		Assert.Equal(21, Game.stars);
	}

	[Fact]
	public void ResearchShowsPreviewBuysTheNextLevelAndResets()
	{
		OpenResearch();
		Host.Click("T90");
		Host.Click("ARMOR1");
		// The preview shows the current and the upgraded value. ARMOR1 costs 5 stars here, so 10 -
		// 5 = 5 are left.
		Assert.Equal("40 (44)", Text("armor"));
		Assert.Equal("2000", Text("health"));
		Assert.Equal("5", Text("cost"));
		Host.Click("Upgrade");
		Assert.Equal(5, Game.stars);
		Assert.Equal(1, Game.GetCurrentLvlFromResearchKey("T90ARMOR"));
		Assert.Equal("44 (44)", Text("armor"));

		Host.Click("ARMOR2");
		Host.Click("Upgrade");
		// With 5 stars ARMOR2 is not bought; the ad offer appears instead.
		Assert.True(Shown("WatchAd"));
		Assert.Equal(1, Game.GetCurrentLvlFromResearchKey("T90ARMOR"));
		Assert.Equal(5, Game.stars);

		Game.stars = 100;
		Host.Click("Close");
		Host.Click("ALL5");
		Host.Click("Upgrade");
		// ALL5 costs 25 here (100 - 25 = 75) and leaves all five stats at level 1.
		Assert.Equal(75, Game.stars);
		foreach (string key in new[] { "ARMOR", "HEALTH", "RADIUS", "RATE", "DAMAGE" })
		{
			Assert.Equal(1, Game.GetCurrentLvlFromResearchKey("T90" + key));
		}
		Assert.Equal("2200 (2200)", Text("health"));

		Game.stars_drive = 13;
		Host.Click("Reset");
		Host.Click("Yes");
		Assert.False(Shown("Yes"));
		// With stars_drive at 13, confirming Reset sets stars to 10 and zeroes the levels,
		// including ALL5.
		Assert.Equal(10, Game.stars);
		Assert.Equal(0, Game.GetCurrentLvlFromResearchKey("T90ARMOR"));
		Assert.Equal(0, Game.GetCurrentLvlFromResearchKey("T90ALL5"));
	}

	[Fact]
	public void UpgradeRefusesALevelThatIsNotTheNext()
	{
		OpenResearch();
		Game.stars = 100;
		Host.Click("DAMAGE2");
		// Buying DAMAGE2 before DAMAGE1 is refused without charging stars or offering an ad.
		Host.Click("Upgrade");
		Assert.Equal(0, Game.GetCurrentLvlFromResearchKey("LAVDAMAGE"));
		Assert.Equal(100, Game.stars);
		Assert.False(Shown("WatchAd"));
	}

	[Fact]
	public void ResearchButtonColoursAndLockFollowTheLevel()
	{
		OpenResearch();
		Host.Click("MAMONT");
		// Yellow marks the next buyable level, red a later one shown with a lock, and green a
		// bought one.
		Assert.Equal(Color.yellow, GameObject.Find("RATE1 aura").GetComponent<Image>().color);
		Assert.Equal(Color.red, GameObject.Find("RATE2 aura").GetComponent<Image>().color);
		Assert.True(Shown("RATE2 lock"));
		Assert.Equal(Color.yellow, GameObject.Find("ALL5 aura").GetComponent<Image>().color);

		Game.SetCurrentLvlFromResearchKey("MAMONTRATE", 1);
		Game.SetCurrentLvlFromResearchKey("MAMONTALL5", 1);
		// One frame lets the panel redraw from the levels that were set directly.
		Player.Run(Player.frameTime);
		Assert.Equal(Color.green, GameObject.Find("RATE1 aura").GetComponent<Image>().color);
		Assert.Equal(Color.yellow, GameObject.Find("RATE2 aura").GetComponent<Image>().color);
		Assert.False(Shown("RATE2 lock"));
		Assert.True(Shown("RATE3 lock"));
		Assert.Equal(Color.green, GameObject.Find("ALL5 aura").GetComponent<Image>().color);

		// Switching to the LAV shows that tower's own levels, which are still at 0.
		Host.Click("LAV");
		Assert.Equal(Color.yellow, GameObject.Find("RATE1 aura").GetComponent<Image>().color);
		Assert.True(Shown("RATE2 lock"));
	}

	[Fact]
	public void MissionLockFollowsTheOpenedLevel()
	{
		NewStart();
		Player.Run(3.1f);
		Host.Click("Play");
		var second = GameObject.Find("Mission2").GetComponent<MissionButton>();
		Assert.True(second.locked);
		Assert.True(second.lock_image.enabled);
		Game.opening_level = 1;
		// One frame is enough for the mission button to follow opening_level.
		Player.Run(Player.frameTime);
		Assert.False(second.locked);
		Assert.False(second.lock_image.enabled);
		Host.Click("Mission2");
		Assert.Equal(2, Game.current_scene);
	}

	[Fact]
	public void WatchingTheAdRewardsAndCloseHidesThePanel()
	{
		OpenResearch();
		Host.Click("ARMOR1");
		Game.stars = 2;
		Host.Click("Upgrade");
		Host.Click("WatchAd");
		// A finished ad raises stars from 2 to 12 and stars_drive to 20.
		Assert.Equal(12, Game.stars);
		Assert.Equal(20, Game.stars_drive);
		Host.Click("Close");
		Assert.False(Shown("WatchAd"));
		Assert.True(Shown("Upgrade"));
	}

	[Fact]
	public void SkippedAdGivesHalfTheReward()
	{
		OpenResearch();
		Host.Click("ARMOR1");
		Game.stars = 2;
		Host.Click("Upgrade");
		Advertisement.result = ShowResult.Skipped;
		Host.Click("WatchAd");
		// A skipped ad pays 5 instead of 10: 2 + 5 = 7.
		Assert.Equal(7, Game.stars);
		Assert.Equal(15, Game.stars_drive);
	}

	[Fact]
	public void MusicMutesUnmutesAndOneTrackFollowsAnother()
	{
		NewStart();
		var music = GameObject.Find("Music");
		var source = music.GetComponent<AudioSource>();
		Host.Click("Music");
		Assert.False(source.isPlaying);
		Assert.Equal("music off", music.GetComponent<Image>().sprite.name);
		Host.Click("Music");
		Assert.True(source.isPlaying);
		Assert.Equal("music on", music.GetComponent<Image>().sprite.name);
		// Running past the clip's length checks that music is still playing after the track ends.
		Player.Run(source.clip.length + 1f);
		Assert.True(source.isPlaying);
	}
}
