using System;
using System.Collections.Generic;

/// <summary>
/// The levels of the game in order, each after its own loading scene (see GameScenes); only the
/// first is open until the one before is won.
/// </summary>
[Serializable]
public class LevelData
{
	private List<Level> levels = new List<Level>();

	public LevelData()
	{
		levels.Add(new Level("Outskirts", GameScenes.LOAD_0, GameScenes.LEVEL0, Resource.MENU_FOLDER + "level0", 3, 15000, false));
		levels.Add(new Level("Laboratory", GameScenes.LOAD_1, GameScenes.LEVEL1, Resource.MENU_FOLDER + "level1", 4, 20000, true));
		levels.Add(new Level("Factory", GameScenes.LOAD_2, GameScenes.LEVEL2, Resource.MENU_FOLDER + "level2", 5, 25000, true));
	}

	public Level getLevel(int index)
	{
		return levels[index];
	}

	public int getLevelCount()
	{
		return levels.Count;
	}

	public Level getLevelbyId(int sceneId)
	{
		return levels.Find(level => level.getLevelID() == sceneId);
	}

	/// <summary>
	/// Keeps the best score of the level won, opens the next one and saves.
	/// </summary>
	public void savePlayerData(int levelId, int attempts, int orbs)
	{
		Level level = getLevelbyId(levelId);
		level.saveScore(level.calculateScore(attempts, orbs));

		int next = levels.IndexOf(level) + 1;
		if (next < levels.Count)
		{
			levels[next].unblock();
		}
		LevelStats.saveData(this);
	}

	public int getTotalScore()
	{
		int total = 0;
		foreach (Level level in levels)
		{
			total += level.getBestScore();
		}
		return total;
	}
}
