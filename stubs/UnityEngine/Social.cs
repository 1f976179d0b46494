// Stand-in for the Unity engine's Social API, a sign-in and leaderboard service, not the service:
// the local user always signs in, and the scores live in Leaderboard.txt under EngineHost.DataPath,
// one "score name" a line, which the user can fill with other players' scores.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string id { get; }
        string userName { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string userID { get; }
        long value { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private sealed class LocalUser : ILocalUser
        {
            public string id { get { return "Player"; } }
            public string userName { get { return id; } }
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }

        private sealed class Profile : IUserProfile
        {
            public string id { get; set; }
            public string userName { get { return id; } }
        }

        private sealed class Score : IScore
        {
            public string userID { get; set; }
            public long value { get; set; }
        }

        public static ILocalUser localUser { get; private set; } = new LocalUser();

        private static string FilePath
        {
            get { return Path.Combine(EngineHost.DataPath, "Leaderboard.txt"); }
        }

        private static List<Score> ReadScores()
        {
            var scores = new List<Score>();
            if (!File.Exists(FilePath))
            {
                return scores;
            }
            foreach (var line in File.ReadAllLines(FilePath))
            {
                var parts = line.Trim().Split(new[] {' '}, 2);
                long value;
                if (parts.Length == 2 && long.TryParse(parts[0], out value))
                {
                    scores.Add(new Score {userID = parts[1].Trim(), value = value});
                }
            }
            return scores.OrderByDescending(s => s.value).ToList();
        }

        public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            callback(ReadScores().Cast<IScore>().ToArray());
        }

        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            callback(userIDs.Distinct().Select(id => (IUserProfile) new Profile {id = id}).ToArray());
        }

        /// <summary>
        /// Keeps the signed-in user's best score; a lower one changes nothing.
        /// </summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!localUser.authenticated)
            {
                callback(false);
                return;
            }
            var scores = ReadScores();
            var own = scores.FirstOrDefault(s => s.userID == localUser.id);
            if (own == null || own.value < score)
            {
                scores.Remove(own);
                scores.Add(new Score {userID = localUser.id, value = score});
                Directory.CreateDirectory(EngineHost.DataPath);
                File.WriteAllLines(FilePath, scores.OrderByDescending(s => s.value).Select(s => s.value + " " + s.userID));
            }
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            Console.WriteLine("[leaderboard]");
            var rank = 1;
            foreach (var score in ReadScores())
            {
                Console.WriteLine("  " + rank++ + ". " + score.userID + " " + score.value);
            }
        }

        internal static void Clear()
        {
            localUser = new LocalUser();
        }
    }
}
