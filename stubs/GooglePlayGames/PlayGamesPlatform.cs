// Stand-in for the Google Play Games plugin (a sign-in, achievements and leaderboard service, not
// rebuilt here): sign-in answers true unless the device is offline; achievements and scores are
// recorded while signed in, and the platform's screens print what is recorded.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;

		/// The device is offline: sign-in fails.
		public static bool offline;

		readonly LocalUser user = new LocalUser();
		public readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		public void SignOut() { user.signedIn = false; }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (user.signedIn)
			{
				achievements[achievementID] = Math.Max(progress, achievements.ContainsKey(achievementID) ? achievements[achievementID] : 0);
			}
			callback(user.signedIn);
		}

		/// A leaderboard keeps the best score posted.
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.signedIn)
			{
				scores[board] = Math.Max(score, scores.ContainsKey(board) ? scores[board] : 0);
			}
			callback(user.signedIn);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("Achievements: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")));
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("Leaderboard: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
		}

		class LocalUser : ILocalUser
		{
			internal bool signedIn;

			public bool authenticated { get { return signedIn; } }

			public void Authenticate(Action<bool> callback)
			{
				signedIn = !offline;
				callback(signedIn);
			}
		}
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}
