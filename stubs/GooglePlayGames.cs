// Stand-in for the Google Play Games plugin (GooglePlayGames, GooglePlayGames.BasicApi): sign-in
// always succeeds; scores and achievements are recorded and printed, and its screens print them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static PlayGamesPlatform Instance;
		public static bool DebugLogEnabled;
		private List<long> scores = new List<long> ();
		private List<string> achievements = new List<string> ();

		public static void InitializeInstance (PlayGamesClientConfiguration config) {
			Instance = Instance ?? new PlayGamesPlatform ();
		}

		public static PlayGamesPlatform Activate () {
			Social.Active = Instance;
			Console.WriteLine ("Play Games activated");
			return Instance;
		}

		public ILocalUser localUser {
			get { return this; }
		}

		/// <summary>
		/// The callback runs at once with true, unlike the plugin, which calls back only after
		/// sign-in finishes and can pass false.
		/// </summary>
		public void Authenticate (Action<bool> callback) {
			Console.WriteLine ("Play Games signed in");
			callback (true);
		}

		public void ReportScore (long score, string board, Action<bool> callback) {
			scores.Add (score);
			Console.WriteLine ("score: " + score + " " + board);
			callback (true);
		}

		public void ReportProgress (string achievement, double progress, Action<bool> callback) {
			if (!achievements.Contains (achievement)) {
				achievements.Add (achievement);
			}
			Console.WriteLine ("achievement: " + achievement + " " + progress);
			callback (true);
		}

		public void ShowLeaderboardUI (string board) {
			Console.WriteLine ("leaderboard " + board + ": " + string.Join (", ", scores));
		}

		public void ShowAchievementsUI () {
			Console.WriteLine ("achievements: " + string.Join (", ", achievements));
		}
	}
}

namespace GooglePlayGames.BasicApi {

	public class PlayGamesClientConfiguration {

		public class Builder {

			/// <summary>
			/// Saved games are not recorded in the configuration here, unlike the plugin's builder.
			/// </summary>
			public Builder EnableSavedGames () {
				return this;
			}

			public PlayGamesClientConfiguration Build () {
				return new PlayGamesClientConfiguration ();
			}
		}
	}
}
