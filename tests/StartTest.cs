/*
 * Runs the splash, menu, help, sign-in, level select and exit screens through frames and clicks,
 * checking drawn items, the loaded scene, audio and log. Tests that call no load start in the LOGO
 * scene, and toMenu waits for it to hand over to the menu.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// The splash, the menu and its screens, and the loading window, run as a user runs them.
/// </summary>
public class StartTest : GameTest
{
	/// <summary>
	/// 120 frames from the start are enough for the splash to reach the menu.
	/// </summary>
	void toMenu()
	{
		run("wait 120");
		Assert.Equal(GameScenes.MENU, Application.loadedLevel);
	}

	[Fact]
	public void theSplashHalvesSlideInAndThenTheMenuOpens()
	{
		run("wait 1");
		// The two logo halves start off screen on each side and meet at x = 0 and x = 640 by frame
		// 81.
		Assert.True(drawn("DisplayLogo.Part1").rect.x < 0 && drawn("DisplayLogo.Part2").rect.x > 640);
		run("wait 80");
		Assert.Equal(0, drawn("DisplayLogo.Part1").rect.x);
		Assert.Equal(640, drawn("DisplayLogo.Part2").rect.x);
		Assert.Equal(GameScenes.LOGO, Application.loadedLevel);
		toMenu();
	}

	[Fact]
	public void theOtherSplashShowsTheLogoAndThenTheMenu()
	{
		// Setting Scenes.logo picks the full-screen 1280 by 720 logo, which opens the menu within
		// 31 frames.
		Scenes.logo = true;
		Engine.loadLevel(GameScenes.LOGO);
		run("wait 1");
		Assert.Equal(new Rect(0, 0, 1280, 720).ToString(), drawn("Logo.logo").rect.ToString());
		run("wait 30");
		Assert.Equal(GameScenes.MENU, Application.loadedLevel);
	}

	[Fact]
	public void theMenuShowsItsButtonsPlaysMusicAndClicks()
	{
		toMenu();
		foreach (string text in new[] { "MENU/background", "GUI/menuWin", "Menu.titleTexture", "New Game", "Achievements", "Scores", "Help", "Exit", "GUI/playLogin" })
		{
			Assert.NotNull(drawn(text));
		}
		Assert.True(GameObject.Find("Music").audio.isPlaying);
		// The Menu sound plays only after a click, while the music plays from the start.
		Assert.False(GameObject.Find("Menu").audio.isPlaying);
		click("Help");
		Assert.True(GameObject.Find("Menu").audio.isPlaying);
		Assert.DoesNotContain(log, line => line.StartsWith("Error"));
	}

	[Fact]
	public void helpShowsTheInstructionsAndBackReturns()
	{
		toMenu();
		click("Help");
		Assert.True(shows("Shoot: Q"));
		click("Back");
		Assert.NotNull(drawn("New Game"));
	}

	[Fact]
	public void theBadgeSignsInAndOutAndAnOfflineSignInShowsTheError()
	{
		toMenu();
		click("GUI/playLogin");
		Assert.True(shows("Signed in"));
		click("Back");
		click("GUI/playLogout");
		Assert.False(Social.localUser.authenticated);
		// The offline command makes the next sign-in fail and show the error.
		run("wait 1", "offline");
		click("GUI/playLogin");
		Assert.True(shows("Could not sign in") && shows("try again"));
	}

	[Fact]
	public void achievementsAndScoresNeedTheSignIn()
	{
		toMenu();
		click("Achievements");
		// Signed out, both buttons ask for sign-in. Once signed in, they log their Achievements
		// and Leaderboard lines.
		Assert.True(shows("Sign in with Google Play"));
		click("Back");
		click("Scores");
		Assert.True(shows("Sign in with Google Play"));
		click("Back");
		click("GUI/playLogin");
		click("Back");
		click("Achievements");
		click("Scores");
		Assert.Contains(log, line => line.StartsWith("Achievements:"));
		Assert.Contains(log, line => line.StartsWith("Leaderboard:"));
	}

	[Fact]
	public void theLevelSelectBrowsesTheLevelsAndStartsTheFirstThroughItsLoadingWindow()
	{
		toMenu();
		click("New Game");
		Assert.NotNull(drawn("Outskirts"));
		Assert.NotNull(drawn("MENU/level0"));
		// Level 0 starts with no stars, and level 1, Laboratory, shows as locked.
		Assert.NotNull(drawn("GUI/stars0"));
		click("GUI/arrow_next");
		Assert.NotNull(drawn("Laboratory"));
		Assert.NotNull(drawn("MENU/locked"));
		click("GUI/arrow_back");
		Assert.NotNull(drawn("Outskirts"));
		click("Back");
		Assert.NotNull(drawn("New Game"));

		click("New Game");
		click("MENU/level0");
		// Choosing level 0 opens the loading window with attempt 1, and 60 frames later the level
		// plays.
		Assert.Equal(GameScenes.LOAD_0, Application.loadedLevel);
		Assert.NotNull(drawn("Attempts: 1"));
		run("wait 60");
		Assert.Equal(GameScenes.LEVEL0, Application.loadedLevel);
	}

	[Fact]
	public void exitQuitsAndTheBannerStaysHidden()
	{
		toMenu();
		click("Exit");
		Assert.True(Engine.quit);
		// Unlike game over and pause, the menu never logs the banner.
		Assert.DoesNotContain(log, line => line.Contains("Banner"));
	}
}
