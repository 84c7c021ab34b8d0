using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, with the save file in a folder of its own, and drives it
/// with the example's typed commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly List<string> log = new List<string>();

	protected GameTest()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());
		Time.timeScale = 1;
		Engine.quit = false;
		Input.keys.Clear();
		PlayGamesPlatform.offline = false;
		PlayGamesPlatform.Instance.SignOut();
		PlayGamesPlatform.Instance.achievements.Clear();
		PlayGamesPlatform.Instance.scores.Clear();
		GameOver.restartAttempts();
		Debug.output = log.Add;
		Scenes.logo = false;
		Scenes.start();
	}

	public void Dispose()
	{
		if (Directory.Exists(Application.persistentDataPath))
		{
			Directory.Delete(Application.persistentDataPath, true);
		}
	}

	protected static void run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.command(command);
		}
	}

	/// Loads a scene as a level's predecessor would, with Play Games active as the menu leaves it.
	protected static void load(int scene)
	{
		PlayGamesPlatform.Activate();
		Engine.loadLevel(scene);
		Engine.frame();
	}

	protected static GUI.Drawn drawn(string text)
	{
		return GUI.drawn.FirstOrDefault(d => d.text == text);
	}

	protected static bool shows(string text)
	{
		return GUI.drawn.Any(d => d.text != null && d.text.Contains(text));
	}

	// Clicks the middle of what was drawn with this text or texture, and runs a frame more to draw what follows.
	protected static void click(string text)
	{
		Rect r = drawn(text).rect;
		run("click " + (r.x + r.width / 2) + " " + (r.y + r.height / 2), "wait 1");
	}

	protected static GameObject player { get { return MPlayer.getPlayer(); } }
}
