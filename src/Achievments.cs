using UnityEngine;

/// <summary>
/// The achievements and the leaderboard of the game, reported through the active social platform.
/// </summary>
public class Achievments
{
	public const string SURVIVOR = "achievement_survivor";
	public const string COLLECTOR = "achievement_collector";
	public const string PERFECT_RECORD = "achievement_perfect_record";
	public const string BRONZE_SCORE = "achievement_bronze_score";
	public const string SILVER_SCORE = "achievement_silver_score";
	public const string GOLD_SCORE = "achievement_gold_score";

	public const string LEADERBOARD = "leaderboard_total_score";

	public static void unlockAchievment(string id)
	{
		Social.ReportProgress(id, 100.0, (bool success) => {
			Debug.Log("Achievment " + id + (success ? " unlocked" : " not reported"));
		});
	}

	// Posts the sum of the best scores of all the levels.
	public static void saveScore()
	{
		Social.ReportScore(LevelStats.getData().getTotalScore(), LEADERBOARD, (bool success) => {
			Debug.Log("Score " + (success ? "posted" : "not posted"));
		});
	}
}
