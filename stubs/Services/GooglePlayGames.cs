// Plain stand-in for the Google Play Games sign-in service. Activate makes it Social.Active;
// sign-in succeeds as the player named by PLAY_GAMES_PLAYER and fails when it is unset. Scores,
// achievement progress and increments are kept in memory and logged; the leaderboard and
// achievement screens print what they hold.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        readonly Dictionary<string, int> steps = new Dictionary<string, int>();
        string player;

        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

        internal static void Reset() => Instance = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;
        public bool authenticated => player != null;
        public string userName => player ?? "";
        public string id => player == null ? "" : "player:" + player;

        /// <summary>
        /// An empty PLAY_GAMES_PLAYER fails the sign-in just as an unset one does.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            string name = Environment.GetEnvironmentVariable("PLAY_GAMES_PLAYER");
            player = string.IsNullOrEmpty(name) ? null : name;
            Debug.Log(authenticated ? "Play Games: signed in as " + player : "Play Games: sign-in failed");
            callback(authenticated);
        }

        public void SignOut()
        {
            player = null;
            Debug.Log("Play Games: signed out");
        }

        /// <summary>
        /// Keeps the last score sent for a board, even a lower one, where a Play Games leaderboard
        /// keeps the player's best.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated)
            {
                scores[board] = score;
                Debug.Log("Play Games: score " + score + " on " + board);
            }
            callback(authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (authenticated)
            {
                this.progress[achievementID] = progress;
                Debug.Log("Play Games: achievement " + achievementID + " at " + progress);
            }
            callback(authenticated);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            if (authenticated)
            {
                this.steps.TryGetValue(achievementID, out int total);
                this.steps[achievementID] = total + steps;
                Debug.Log("Play Games: achievement " + achievementID + " +" + steps + " = " + (total + steps));
            }
            callback(authenticated);
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Play Games leaderboards:");
            foreach (var score in scores) Debug.Log("  " + score.Key + ": " + score.Value);
        }

        /// <summary>
        /// Logs instead of opening the Play Games screen; a board with no score prints 0.
        /// </summary>
        public void ShowLeaderboardUI(string leaderboardId)
        {
            scores.TryGetValue(leaderboardId, out long score);
            Debug.Log("Play Games leaderboard " + leaderboardId + ": " + score);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Play Games achievements:");
            foreach (var a in progress) Debug.Log("  " + a.Key + ": " + a.Value + "%");
            foreach (var a in steps) Debug.Log("  " + a.Key + ": " + a.Value + " steps");
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>The scripts import this namespace; nothing in it is called.</summary>
    public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }
}
