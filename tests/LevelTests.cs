/*
 * Plays whole levels through the menu as a player would, then checks the HUD text, the objects in
 * the scene and the progress that Game keeps. StartLevel makes a new start and enters a mission.
 * Build, RunUntil and Fire move play forward in fixed frames of the player loop, and Health reads
 * a private field by reflection. Game, Time and the player loop are static and shared, so each
 * test begins with a new start instead of relying on what an earlier test left.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The levels' jobs, through the example's scenes as a player plays them.</summary>
public class LevelTests
{
	static void StartLevel(int scene)
	{
		MenuTests.NewStart();
		// Marks the level before this one as opened so that its mission button is unlocked; for
		// scene 1 this is 0, the value a new player has.
		Game.opening_level = scene - 1;
		// 3.1 s is 155 frames, which is past the moment the Play button appears (between 2.9 and
		// 3.1 s).
		Player.Run(3.1f);
		Host.Click("Play");
		Host.Click("Mission" + scene);
		// Player.frameTime rounds to exactly one frame. A load asked for through
		// SceneManager.LoadSceneAsync is carried out at the end of a frame.
		Player.Run(Player.frameTime);
	}

	static void Build(string platform, string tower)
	{
		Host.Click(platform);
		Host.Click(tower);
	}

	static void RunUntil(Func<bool> done, float seconds)
	{
		// Polls every 0.1 s (5 frames) and stops early once done is true. The closing assert makes
		// a timeout fail the test instead of passing silently.
		for (float t = 0f; t < seconds && !done(); t += 0.1f)
		{
			Player.Run(0.1f);
		}
		Assert.True(done());
	}

	static float Health(AI unit)
	{
		// If the private current_health field is renamed, GetField returns null and this line
		// throws NullReferenceException.
		return (float)typeof(AI).GetField("current_health", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(unit);
	}

	static GameObject AmmoOf(TypeTower tower)
	{
		return Object.FindObjectOfType<Game>().tower_prefab[tower].GetComponent<TowerAI>().ammo;
	}

	/// <summary>Fires a copy of the ammo from below the target, as a unit would.</summary>
	static void Fire(GameObject ammo, GameObject target, int mask, string tag = "enemy")
	{
		var shot = Object.Instantiate(ammo, target.transform.position - new Vector3(0f, 0.8f, 0f), Quaternion.identity).GetComponent<AmmoAI>();
		shot.target_tag = tag;
		shot.target_mask.value = mask;
		shot.SetDamage(100f);
		// 0.3 s is 15 frames, which gives a shot fired this close time to arrive.
		Player.Run(0.3f);
	}

	static float Hit(AI target, GameObject ammo, float armor)
	{
		target.current_armor = armor;
		float before = Health(target);
		// The mask holds only the target's own layer, so nothing else in the way can take the
		// shot.
		Fire(ammo, target.gameObject, 1 << target.gameObject.layer, "tower");
		return before - Health(target);
	}

	[Fact]
	public void EnemiesComeThroughThePortalFollowTheRoadAndDamageTheHeadquarters()
	{
		StartLevel(1);
		Assert.Contains("wave: wave: 1/2", Host.screen);
		Assert.Contains("gold: gold: 15000", Host.screen);
		Assert.Contains("hq: hq: 100%", Host.screen);
		// The portal is hidden at 1.5 s, shown by 2.5 s and gone again by 5.1 s.
		Player.Run(1.5f);
		Assert.False(MenuTests.Shown("Portal"));
		Player.Run(1f);
		Assert.True(MenuTests.Shown("Portal"));
		Player.Run(2.6f);
		Assert.False(MenuTests.Shown("Portal"));
		var jeep = GameObject.Find("JEEP_MG(Clone)");
		RunUntil(() => jeep.transform.position.y > 1f, 10f);
		// Precision 1 compares after rounding to one decimal, so the jeep must be near x = -1 once
		// it is above y = 1.
		Assert.Equal(-1f, jeep.transform.position.x, 1);
		// A destroyed object converts to false. The extra 0.1 s gives the HUD time to catch up
		// before it is read.
		RunUntil(() => !jeep, 10f);
		Player.Run(0.1f);
		Assert.Contains("hq: hq: 75%", Host.screen);
		Assert.Contains("gold: gold: 15000", Host.screen);
	}

	[Fact]
	public void TowersAreBuiltOnAChosenPlatformForTheirGold()
	{
		StartLevel(1);
		// With no platform chosen, picking a tower builds nothing and charges nothing.
		Host.Click("T90");
		Assert.Null(GameObject.Find("T90(Clone)"));
		Assert.Equal(15000, Game.gold);

		Host.Click("P1");
		Assert.Equal(Color.green, GameObject.Find("P1").GetComponent<SpriteRenderer>().color);
		// Starting from exactly 2000 gold and ending at 0 shows that the LAV costs 2000.
		Game.gold = 2000;
		Host.Click("LAV");
		Assert.Equal(new Vector3(-4f, 1.2f, 0f), GameObject.Find("LAV(Clone)").transform.position);
		Assert.False(MenuTests.Shown("P1"));
		Assert.Equal(0, Game.gold);

		Build("P2", "T90");
		// With 0 gold the T90 is refused with the error sound, and P2 stays free.
		Assert.Contains("sound: error", Host.screen);
		Assert.Null(GameObject.Find("T90(Clone)"));
		Assert.True(MenuTests.Shown("P2"));
	}

	[Fact]
	public void ResearchBoughtInTheMenuMakesBuiltTowersStronger()
	{
		MenuTests.NewStart();
		Player.Run(3.1f);
		Host.Click("Research");
		Host.Click("LAV");
		Host.Click("RADIUS1");
		Host.Click("Upgrade");
		Host.Click("ResearchBack");
		Host.Click("Play");
		Host.Click("Mission1");
		Player.Run(Player.frameTime);
		Build("P1", "LAV");
		var lav = GameObject.Find("LAV(Clone)").GetComponent<TowerAI>();
		// Only the radius research was bought, so the range changes while the damage stays at 100.
		Assert.Equal(3.3f, lav.max_attack_distance, 3);
		Assert.Equal(100f, lav.damage);
	}

	[Fact]
	public void TowersAndEnemiesShootAndAKillPaysGold()
	{
		StartLevel(1);
		Build("P1", "LAV");
		EnemiesAI jeep = null;
		RunUntil(() => (jeep = Object.FindObjectOfType<EnemiesAI>()) != null, 10f);
		RunUntil(() => Health(jeep) < 200f, 5f);
		Assert.Equal(105f, Health(jeep), 3);
		RunUntil(() => !jeep, 5f);
		// 15000 - 2000 for the LAV = 13000, so the kill paid 100 gold.
		Assert.Equal(13100, Game.gold);
		RunUntil(() => Object.FindObjectsOfType<AmmoAI>().Any(a => a.target_tag == "tower"), 30f);
	}

	[Fact]
	public void ClickingATowerShowsItsRangeAndADestroyedTowerLeavesAPlatform()
	{
		StartLevel(1);
		Build("P2", "T90");
		Host.Click("T90(Clone)");
		Assert.True(MenuTests.Shown("range circle"));
		// The range circle is still there at 0.9 s and gone by 1.1 s.
		Assert.Equal(1.5f, GameObject.Find("range circle").transform.localScale.x, 3);
		Player.Run(0.9f);
		Assert.True(MenuTests.Shown("range circle"));
		Player.Run(0.2f);
		Assert.False(MenuTests.Shown("range circle"));

		var t90 = GameObject.Find("T90(Clone)").GetComponent<TowerAI>();
		// Lethal damage destroys the tower within 0.1 s; it leaves a wreck and a new platform at
		// (1, 2).
		t90.SetDamage(5000f);
		Player.Run(0.1f);
		Assert.False(t90);
		Assert.True(MenuTests.Shown("T90 wreck"));
		Assert.Equal(new Vector3(1f, 2f, 0f), GameObject.Find("Platform(Clone)").transform.position);
	}

	[Fact]
	public void BricksAndRocksStopShotsAndRocketsAndWhizbangsBreakBricks()
	{
		StartLevel(1);
		int mask = 1 << Scenes.enemyLayer | 1 << Scenes.brickLayer | 1 << Scenes.rockLayer;
		Fire(AmmoOf(TypeTower.LAV), GameObject.Find("Brick"), mask);
		Assert.True(MenuTests.Shown("Brick"));
		Fire(AmmoOf(TypeTower.MAMONT_D), GameObject.Find("Rock"), mask);
		Assert.True(MenuTests.Shown("Rock"));
		// Both shots ended at their obstacles, and the brick and the rock still stand.
		Assert.Empty(Object.FindObjectsOfType<AmmoAI>());
		Fire(AmmoOf(TypeTower.MAMONT_D), GameObject.Find("Brick"), mask);
		Assert.False(MenuTests.Shown("Brick"));
		// A LAV shot turned -90 degrees about z, which the test expects to fly past x = 2.5
		// without being stopped.
		var passing = Object.Instantiate(AmmoOf(TypeTower.LAV), new Vector3(1.2f, 4.55f, 0f), Quaternion.AngleAxis(-90f, Vector3.forward)).GetComponent<AmmoAI>();
		passing.target_mask.value = mask;
		Player.Run(0.3f);
		Assert.True(passing && passing.transform.position.x > 2.5f);

		// Reloading scene 1 rebuilds the broken brick, so the T90 shell has a fresh one to break.
		Player.LoadScene(1);
		Fire(AmmoOf(TypeTower.T90), GameObject.Find("Brick"), mask);
		Assert.False(MenuTests.Shown("Brick"));
		Assert.Empty(Object.FindObjectsOfType<AmmoAI>());
	}

	[Fact]
	public void EachAmmoAppliesItsArmourRule()
	{
		StartLevel(1);
		// Each Hit sets the armour before firing, so each line checks one armour value; health is
		// not reset and keeps falling.
		Build("P2", "MAMONT");
		var target = GameObject.Find("MAMONT(Clone)").GetComponent<TowerAI>();
		Assert.Equal(1f, Hit(target, AmmoOf(TypeTower.LAV), 60f), 3);
		Assert.Equal(30f, Hit(target, AmmoOf(TypeTower.LAV), 40f), 3);
		Assert.Equal(90f, Hit(target, AmmoOf(TypeTower.LAV), 10f), 3);
		Assert.Equal(200f, Hit(target, AmmoOf(TypeTower.MAMONT_D), 10f), 3);
		Assert.Equal(100f, Hit(target, AmmoOf(TypeTower.MAMONT_D), 0f), 3);
		Assert.Equal(80f, Hit(target, AmmoOf(TypeTower.T90), 20f), 3);

		var plain = new GameObject("shell");
		// The template stays inactive so that its own scripts never wake (Player.Wake skips
		// inactive objects).
		plain.SetActive(false);
		plain.AddComponent<AmmoAI>().smallExplosion = new GameObject("blast");
		Assert.Equal(70f, Hit(target, plain, 30f), 3);
	}

	[Fact]
	public void HudChangesSpeedPausesRestartsAndGoesBackToTheMissions()
	{
		StartLevel(1);
		Host.Click("Speed");
		Assert.Equal(2f, Time.timeScale);
		Assert.Contains("speed: speed: x2", Host.screen);
		// Unpausing brings back x2, not x1, and Menu pauses the same way.
		Host.Click("Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(MenuTests.Shown("play icon"));
		Assert.False(MenuTests.Shown("pause icon"));
		Host.Click("Pause");
		Assert.Equal(2f, Time.timeScale);
		Assert.True(MenuTests.Shown("pause icon"));
		Host.Click("Menu");
		Assert.Equal(0f, Time.timeScale);
		Host.Click("Continue");
		Assert.Equal(2f, Time.timeScale);
		Assert.False(MenuTests.Shown("Continue"));

		Build("P1", "LAV");
		Host.Click("Menu");
		Host.Click("Restart");
		Player.Run(0.1f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("LAV(Clone)"));
		Assert.Contains("speed: speed: x1", Host.screen);

		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		Host.Click("Menu");
		Host.Click("MainMenu");
		// The console is restored before asserting, so a failed assert does not leave it captured.
		Console.SetOut(console);
		Assert.Contains("[an ad was shown]", output.ToString());
		Player.Run(0.1f);
		Assert.True(MenuTests.Shown("Mission1"));
	}

	[Fact]
	public void LevelOneIsWonWithALavAndMissionTwoOpens()
	{
		StartLevel(1);
		Build("P1", "LAV");
		RunUntil(() => MenuTests.Shown("result"), 60f);
		Assert.Equal("WIN", MenuTests.Text("result"));
		Assert.Equal("YOUR HQ 100%\nYOUR REWARD: 3 STARS", MenuTests.Text("reward"));
		// 10 starting stars plus the 3-star reward = 13. opening_level moves from 0 to 1.
		Assert.Equal(13, Game.stars);
		Assert.Equal(1, Game.opening_level);
		Assert.Equal(0f, Time.timeScale);
		Host.Click("EndMainMenu");
		Player.Run(0.1f);
		Assert.True(GameObject.Find("Mission2").GetComponent<Button>().interactable);
	}

	[Fact]
	public void RewardIsLowerWithADamagedHeadquartersAndOnAReplay()
	{
		StartLevel(1);
		Build("P1", "LAV");
		// 500 damage leaves the headquarters at 75%, worth 2 stars: 10 + 2 = 12.
		Object.FindObjectOfType<HeadquatersAI>().SetDamage(500f);
		RunUntil(() => MenuTests.Shown("result"), 60f);
		Assert.Equal("YOUR HQ 75%\nYOUR REWARD: 2 STARS", MenuTests.Text("reward"));
		Assert.Equal(12, Game.stars);

		Host.Click("EndRestart");
		Build("P1", "LAV");
		RunUntil(() => MenuTests.Shown("result"), 60f);
		// A replay of a won level pays 1 star at 100%: 12 + 1 = 13, and opening_level stays 1.
		Assert.Equal("YOUR HQ 100%\nYOUR REWARD: 1 STARS", MenuTests.Text("reward"));
		Assert.Equal(13, Game.stars);
		Assert.Equal(1, Game.opening_level);
	}

	[Fact]
	public void HeadquartersAtZeroGivesDefeatAndStopsTime()
	{
		StartLevel(1);
		RunUntil(() => MenuTests.Shown("result"), 80f);
		Assert.Equal("DEFEAT", MenuTests.Text("result"));
		Assert.Equal(string.Empty, MenuTests.Text("reward"));
		Assert.Contains("hq: hq: 0%", Host.screen);
		Assert.Equal(0f, Time.timeScale);
		// A defeat pays no stars and opens no level.
		Assert.Equal(10, Game.stars);
		Assert.Equal(0, Game.opening_level);
	}
}
