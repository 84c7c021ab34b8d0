using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;

/// <summary>
/// The host's part: sets the screen, registers the scenes, loads scene 0 and runs the typed
/// commands, one a line, until the game quits or the input ends.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.logo = args.Contains("--logo");
		Scenes.start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			command(line);
		}
	}

	public static void command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length == 0 ? "" : words[0])
		{
			case "wait":
				Engine.run(int.Parse(words[1]));
				break;
			case "key":
				KeyCode key = Enum.Parse<KeyCode>(words[1]);
				Input.keys.Add(key);
				Engine.run(int.Parse(words[2]));
				Input.keys.Remove(key);
				break;
			case "click":
				press(words, 1, true);
				break;
			case "hold":
				press(words, int.Parse(words[3]), false);
				break;
			case "screen":
				Console.WriteLine("scene " + Application.loadedLevel);
				foreach (GUI.Drawn drawn in GUI.drawn)
				{
					Console.WriteLine("  " + drawn);
				}
				break;
			case "offline":
				PlayGamesPlatform.offline = true;
				break;
			case "":
				break;
			default:
				Console.WriteLine("commands: wait N, key K N, click X Y, hold X Y N, screen, offline");
				break;
		}
	}

	// The mouse held at GUI point (X, Y), y down from the top, for N frames; a click is also taken by the GUI.
	static void press(string[] words, int frames, bool click)
	{
		Vector2 point = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
		Input.mouseHeld = true;
		Input.mousePosition = new Vector3(point.x, Screen.height - point.y, 0);
		GUI.click = click ? point : (Vector2?)null;
		Engine.run(frames);
		Input.mouseHeld = false;
	}
}
