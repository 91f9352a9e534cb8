/*
 * Checks that creating a Game component loads player progress from PlayerPrefs: empty prefs give
 * starting values, and values written by SaveParameters return on the next load.
 */
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProgressTests
{
	static void NewGame()
	{
		new GameObject("Game").AddComponent<Game>();
	}

	[Fact]
	public void EmptyPrefsGiveANewPlayer()
	{
		// Clearing prefs makes the asserted defaults independent of earlier tests.
		PlayerPrefs.DeleteAll();
		NewGame();
		Assert.Equal(10, Game.stars);
		Assert.Equal(0, Game.opening_level);
		Assert.Equal(0, Game.GetCurrentLvlFromResearchKey("T90RATE"));
	}

	[Fact]
	public void ProgressSurvivesASaveAndANewLoad()
	{
		PlayerPrefs.DeleteAll();
		NewGame();
		Game.stars = 37;
		Game.stars_drive = 52;
		Game.opening_level = 2;
		Game.SetCurrentLvlFromResearchKey("MAMONTDAMAGE", 3);
		Game.SaveParameters();

		// Zeroing the fields first means the asserts below pass only if the new Game reloaded the
		// saved values.
		Game.stars = 0;
		Game.stars_drive = 0;
		Game.opening_level = 0;
		Game.SetCurrentLvlFromResearchKey("MAMONTDAMAGE", 0);
		NewGame();

		Assert.Equal(37, Game.stars);
		Assert.Equal(52, Game.stars_drive);
		Assert.Equal(2, Game.opening_level);
		Assert.Equal(3, Game.GetCurrentLvlFromResearchKey("MAMONTDAMAGE"));
		Assert.Equal(0, Game.GetCurrentLvlFromResearchKey("LAVDAMAGE"));
	}
}
