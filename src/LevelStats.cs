using System.IO;
using UnityEngine;

/// <summary>
/// Loads and saves the player's progress in the levels.
/// </summary>
public class LevelStats
{
	public const string FILE_NAME = "levels.dat";

	private static string getPath()
	{
		return Path.Combine(Application.persistentDataPath, FILE_NAME);
	}

	// Fresh data when there is no save file or it can't be read.
	public static LevelData getData()
	{
		LevelData data = null;
		if (File.Exists(getPath()))
		{
			data = SaveLoadFile.loadFile(getPath()) as LevelData;
		}
		return data ?? new LevelData();
	}

	public static void saveData(LevelData data)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		SaveLoadFile.saveFile(getPath(), data);
	}
}
