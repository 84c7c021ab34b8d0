/*
 * Checks the score rules, the saved progress and the reporting to the Play Games platform, all
 * through the data that LevelStats.getData returns. Each test starts from a total score of 0, and
 * one test writes the save file directly to check how a bad file loads.
 */
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// The levels, the scores and the saved progress, as Menu and Portal use them.
/// </summary>
public class ProgressTest : GameTest
{
	[Fact]
	public void scoreRewardsFewerAttemptsAndMoreOrbsAndStarsCountThirdsOfTheMaximum()
	{
		Level level = LevelStats.getData().getLevelbyId(GameScenes.LEVEL0);
		int max = level.getMaximumScore();
		int all = level.getCollectibles();

		// With 1 attempt and every orb the score is the maximum, and extra orbs add nothing. For
		// level 0 the maximum is 15000, so with no orbs the score is 7500.
		Assert.Equal(max, level.calculateScore(1, all));
		Assert.Equal(max, level.calculateScore(1, all + 5));
		Assert.True(level.calculateScore(1, all - 1) < max);
		Assert.True(level.calculateScore(2, all) < level.calculateScore(1, all));
		Assert.Equal(max / 2, level.calculateScore(1, 0));

		// Stars count thirds of the maximum. For 15000, a score of 10001 gives 2 stars, 5001 gives
		// 1 and 4999 gives 0.
		Assert.Equal(3, level.calculateStars(max));
		Assert.Equal(2, level.calculateStars(max * 2 / 3 + 1));
		Assert.Equal(1, level.calculateStars(max / 3 + 1));
		Assert.Equal(0, level.calculateStars(max / 3 - 1));
	}

	[Fact]
	public void theScoreAchievementsAreWithinReachOfTheLevels()
	{
		LevelData data = LevelStats.getData();
		int total = 0;
		for (int i = 0; i < data.getLevelCount(); i++)
		{
			total += data.getLevel(i).getMaximumScore();
		}
		// The maximum scores of all levels added together must reach at least 50000.
		Assert.True(total >= 50000);
	}

	[Fact]
	public void savePlayerDataKeepsTheBestScoreAndOpensTheNextLevel()
	{
		LevelData data = LevelStats.getData();
		Assert.False(data.getLevel(0).isBlocked());
		Assert.True(data.getLevel(1).isBlocked());

		data.savePlayerData(GameScenes.LEVEL0, 1, 3);
		// A worse second run (3 attempts, 0 orbs) does not lower the stored best score or stars.
		data.savePlayerData(GameScenes.LEVEL0, 3, 0);
		Level first = data.getLevelbyId(GameScenes.LEVEL0);
		Assert.Equal(first.getMaximumScore(), first.getBestScore());
		Assert.Equal(3, first.getStars());
		Assert.False(data.getLevel(1).isBlocked());
		Assert.True(data.getLevel(2).isBlocked());

		// Level 2 is still blocked, yet saving it adds its best score to the total.
		data.savePlayerData(GameScenes.LEVEL2, 2, 0);
		Assert.Equal(first.getBestScore() + data.getLevelbyId(GameScenes.LEVEL2).getBestScore(), data.getTotalScore());
	}

	[Fact]
	public void whatIsSavedIsWhatTheNextLoadGivesAndABadFileGivesFreshData()
	{
		Assert.Equal(0, LevelStats.getData().getTotalScore());

		// The total seen on the next getData call equals the score computed for 2 attempts and 1
		// orb.
		LevelStats.getData().savePlayerData(GameScenes.LEVEL0, 2, 1);
		LevelData loaded = LevelStats.getData();
		Assert.Equal(loaded.getLevel(0).calculateScore(2, 1), loaded.getTotalScore());
		Assert.False(loaded.getLevel(1).isBlocked());

		// An unreadable save file gives fresh data: total 0 and level 1 blocked again.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, LevelStats.FILE_NAME), "not a save");
		Assert.Equal(0, LevelStats.getData().getTotalScore());
		Assert.True(LevelStats.getData().getLevel(1).isBlocked());
	}

	[Fact]
	public void achievementsAndScoresAreReportedOnlyWhileSignedIn()
	{
		PlayGamesPlatform platform = PlayGamesPlatform.Activate();
		LevelStats.getData().savePlayerData(GameScenes.LEVEL0, 1, 3);

		Achievments.unlockAchievment(Achievments.SURVIVOR);
		Achievments.saveScore();
		// Before Authenticate nothing is recorded; afterwards the achievement is stored at 100 and
		// the saved level-0 best of 15000 is reported.
		Assert.Empty(platform.achievements);
		Assert.Empty(platform.scores);

		Social.localUser.Authenticate(success => { });
		Achievments.unlockAchievment(Achievments.SURVIVOR);
		Achievments.saveScore();
		Assert.Equal(100, platform.achievements[Achievments.SURVIVOR]);
		Assert.Equal(15000, platform.scores[Achievments.LEADERBOARD]);
	}
}
