using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Sources.Scripts.Controll
{
    /// <summary>
    /// The leaderboard service's scores by value, for the markers passed during the climb, and the
    /// player's scores reported to it.
    /// </summary>
    public class LeadersBoardController : MonoBehaviour
    {
        private const string LeaderboardId = "best_climb";
        private const string MeName = "[88492B]Me[-]";

        public Dictionary<int, string> AllUsers = new Dictionary<int, string>();

        /// <summary>
        /// Signs the local user in, then loads the other players' scores and names; the saved
        /// record stands under "Me", and a later score under the same value replaces an earlier one.
        /// </summary>
        public void Init(string record)
        {
            Social.localUser.Authenticate(success =>
            {
                if (!success)
                {
                    return;
                }
                Social.LoadScores(LeaderboardId, scores =>
                {
                    Social.LoadUsers(scores.Select(s => s.userID).ToArray(), users =>
                    {
                        var names = users.ToDictionary(u => u.id, u => u.userName);
                        foreach (var score in scores.Where(s => s.userID != Social.localUser.id))
                        {
                            AllUsers[(int) score.value] = names[score.userID];
                        }
                        AllUsers[System.Convert.ToInt32(record)] = MeName;
                    });
                });
            });
        }

        public void ReportProgress(int score)
        {
            Social.ReportScore(score, LeaderboardId, success => { });
        }

        public void SetRecord(int record)
        {
            Social.ReportScore(record, LeaderboardId, success => { });
        }

        public void ShowLeaderBoard()
        {
            Social.ShowLeaderboardUI();
        }
    }
}
