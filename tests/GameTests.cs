/*
 * Drives the game through the same Setup, Do and Screen calls as the console, with each test in a
 * fresh temporary folder starting at the title scene. The tests check the screen text and what the
 * save file holds. The constructor clears DataObject.instance and the ad count before Setup, and
 * the tests then use DataObject.instance straight away to set saved progress.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The scene, DataObject.instance and time are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	string folder = Directory.CreateTempSubdirectory().FullName;

	public GameTests() {
		DataObject.instance = null;
		Advertisement.shown = 0;
		Game.Setup(folder);
	}

	// commands as typed, separated by ", "
	static string Run(string commands) {
		// Each command is split as Main splits it, with a space added so a bare command gets an
		// empty argument.
		foreach (string command in commands.Split(", ")) Game.Do(command.Split(' ')[0], (command + " ").Split(' ')[1]);
		return Game.Screen();
	}

	/// <summary>
	/// This reads the file into a new object, separate from DataObject.instance, so it shows what
	/// was saved rather than what is in memory.
	/// </summary>
	DataObject Saved() {
		DataObject saved = new DataObject();
		saved.Load();
		return saved;
	}

	[Fact]
	public void FirstStartCopiesOldPrefsOnlyWithoutSaveFile() {
		File.Delete(Path.Combine(folder, "datasave.xml"));
		Assert.Equal((0, 1), (Saved().highScore, Saved().checkPoint));
		string prefs = Path.Combine(folder, "playerprefs.txt");
		File.WriteAllText(prefs, "HighScore=5\nCheck=2\n");
		Run("load 0");
		// With the save file present, the changed prefs must be ignored, so the save still holds 5
		// and 2.
		File.WriteAllText(prefs, "HighScore=9\n");
		Run("load 0");
		Assert.Equal((5, 2), (Saved().highScore, Saved().checkPoint));
	}

	[Fact]
	public void MenuButtonsFollowEndlessPurchaseLoadedFromSaveFile() {
		Assert.Contains("Shop Button shown | Endless Button hidden", Run("load 1"));
		// the purchase, set by this test alone
		DataObject.instance.endlessUnlocked = true;
		DataObject.instance.Save();
		DataObject.instance = null;
		Assert.Contains("Shop Button hidden | Endless Button shown", Run("load 1"));
	}

	[Fact]
	public void ShopCanvasAndPanelsOpenAndClose() {
		Assert.Contains("Shop Canvas hidden | Main Panel shown | IAP Panel hidden", Run("load 1"));
		Assert.Contains("Shop Canvas shown", Run("OpenShop"));
		Assert.Contains("Main Panel hidden | IAP Panel shown", Run("OpenIAP"));
		Assert.Contains("Main Panel shown | IAP Panel hidden", Run("CloseIAP"));
		Assert.Contains("Shop Canvas hidden", Run("CloseShop"));
	}

	[Fact]
	public void GameStartsAtFirstLevelWithSavedHighScore() {
		DataObject.instance.highScore = 7;
		// Checkpoint 1 puts the player at playerPositions[1], the origin, free to move.
		Assert.EndsWith("clouds lit 0/3 | player (0, 0, 0) free | camera (0, 0, -10)", Run("load 1, load 2"));
		Assert.StartsWith("Level 1 | Score: 1 | High Score: 7", Run("land"));
	}

	[Fact]
	public void CloudScoresOnceAndOnlyABeatenHighScoreIsSaved() {
		DataObject.instance.highScore = 1;
		Run("load 2, land");
		// the lit cloud touched again
		GameObject.FindGameObjectsWithTag("Platform")[0].SendMessage("OnTriggerEnter2D", GameObject.FindGameObjectWithTag("Player").GetComponent<Collider2D>());
		Assert.StartsWith("Level 1 | Score: 1 | High Score: 1 | clouds lit 1/3", Game.Screen());
		// A score of 1 does not beat the high score of 1, so nothing has saved a high score and
		// Saved gives 0.
		Assert.Equal(0, Saved().highScore);
		Assert.StartsWith("Level 1 | Score: 2 | High Score: 2", Run("land"));
		Assert.Equal(2, Saved().highScore);
	}

	[Fact]
	public void NextLevelOnlyAfterEveryCloudAndTheDelay() {
		Assert.StartsWith("Level 1 | Score: 3", Run("load 2, land, land, land, wait 0.9"));
		// The level changes about one second after the last cloud, counted in 1/64 s frames.
		Assert.StartsWith("Level 2 | Score: 3 | High Score: 3 | clouds lit 0/3", Run("wait 0.1"));
		// after the last layout, an empty level
		DataObject.instance.checkPoint = 9;
		// Layout 9 scrolls, so the player is held for two seconds before landing; Level 10
		// follows, with no layout.
		Assert.StartsWith("Level 10", Run("load 2, wait 2, land, land, land, wait 1"));
	}

	[Fact]
	public void ScrollingLevelHoldsPlayerTwoSecondsWhileCameraScrollsUp() {
		DataObject.instance.checkPoint = 3;
		Assert.Contains("player (0, 4, 0) held | camera (0, 0, -10)", Run("load 2"));
		Assert.Contains("held", Run("wait 1.9"));
		Assert.Contains("free", Run("wait 0.1"));
		Assert.InRange(Camera.main.transform.position.y, 3.5f, 4.5f);
	}

	[Fact]
	public void BeatenCheckpointIsSavedAndResumedWithItsScore() {
		// Level 1 takes three clouds; two clouds on level 2 leave it unbeaten, so the checkpoint
		// stays 1.
		Run("load 2, land, land, land, wait 1, land, land");
		Assert.Equal(1, Saved().checkPoint);
		Run("land, wait 1");
		Assert.Equal(2, Saved().checkPoint);
		DataObject.instance = null;
		// The game resumes from the file: checkPoints[2] gives a start score of 3, plus one cloud
		// makes 4, and the high score of 6 comes from the first run.
		Assert.StartsWith("Level 2 | Score: 4 | High Score: 6", Run("load 0, load 1, load 2, land"));
	}

	[Fact]
	public void DeathGoesBackToTitleAndSaves() {
		Run("load 2, land");
		DataObject.instance.checkPoint = 5;
		Assert.Equal("title", Run("die"));
		Assert.Equal(5, Saved().checkPoint);
	}

	[Fact]
	public void AdAtLevelSevenNotAtSixNorOnceRemoved() {
		DataObject.instance.checkPoint = 6;
		Run("load 2");
		Assert.Equal(0, Advertisement.shown);
		DataObject.instance.checkPoint = 7;
		Run("load 2");
		Assert.Equal(1, Advertisement.shown);
		// the purchase, set by this test alone
		DataObject.instance.adsRemoved = true;
		Run("load 2");
		Assert.Equal(1, Advertisement.shown);
	}
}
