using System;

/// <summary>
/// One level: its scenes, screenshot, orbs and maximum score, and the player's progress in it.
/// </summary>
[Serializable]
public class Level
{
	private string name;
	private int loaderId;
	private int levelId;
	private string screenShot;
	private int collectibles;
	private int maximumScore;
	private bool blocked;
	private int stars;
	private int bestScore;

	public Level(string name, int loaderId, int levelId, string screenShot, int collectibles, int maximumScore, bool blocked)
	{
		this.name = name;
		this.loaderId = loaderId;
		this.levelId = levelId;
		this.screenShot = screenShot;
		this.collectibles = collectibles;
		this.maximumScore = maximumScore;
		this.blocked = blocked;
	}

	public string getName() { return name; }
	public int getLoaderID() { return loaderId; }
	public int getLevelID() { return levelId; }
	public string getScreenShot() { return screenShot; }
	public int getCollectibles() { return collectibles; }
	public int getMaximumScore() { return maximumScore; }
	public bool isBlocked() { return blocked; }
	public int getStars() { return stars; }
	public int getBestScore() { return bestScore; }

	public void unblock()
	{
		blocked = false;
	}

	/// <summary>
	/// Half the maximum for finishing and half for the orbs taken, divided by the attempts: all the
	/// orbs at the first attempt give the maximum.
	/// </summary>
	public int calculateScore(int attempts, int orbs)
	{
		int taken = Math.Min(orbs, collectibles);
		return (maximumScore / 2 + maximumScore / 2 * taken / collectibles) / Math.Max(attempts, 1);
	}

	// One star for each third of the maximum score.
	public int calculateStars(int score)
	{
		return Math.Min(3, score * 3 / maximumScore);
	}

	// Keeps the best score and its stars.
	public void saveScore(int score)
	{
		if (score > bestScore)
		{
			bestScore = score;
			stars = calculateStars(score);
		}
	}
}
