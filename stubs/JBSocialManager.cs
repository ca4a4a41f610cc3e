// Stand-in for the social service wrapper (sign-in, leaderboards, achievements): writes a line per call.
using UnityEngine;

namespace FENRIREL.JB.Managers
{
    public class JBSocialManager : Singleton<JBSocialManager>
    {
        public void ReportScore(long score, string leaderboardID)
        {
            Debug.Log("Social: score " + score + " reported to " + leaderboardID);
        }

        public void ShowLeaderboard()
        {
            Debug.Log("Social: leaderboard shown");
        }

        public void ShowAchievements()
        {
            Debug.Log("Social: achievements shown");
        }
    }
}
