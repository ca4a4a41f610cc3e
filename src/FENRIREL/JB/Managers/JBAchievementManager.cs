using System.Linq;
using FENRIREL.JB.Events;
using FENRIREL.JB.Models.Game;
using FENRIREL.JB.Utils.Enums;
using FENRIREL.JB.Utils.Helper;

namespace FENRIREL.JB.Managers
{
    /// <summary>
    /// Advances the achievements on the game's achievement events, counts the claimable ones and
    /// pays a claim into the wallet.
    /// </summary>
    public class JBAchievementManager : Singleton<JBAchievementManager>
    {
        /// <summary>
        /// The achievements, loaded on first use.
        /// </summary>
        private JBAchievement[] achievements;

        /// <summary>
        /// The helper reference to Data
        /// </summary>
        private JBDataHelper dataHelper;

        /// <summary>
        /// Called when the MonoBehaviour is created; subscribes to the achievement events.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            JBEvent.AchievementUpdated += OnAchievementUpdated;
        }

        /// <summary>
        /// Loads them at the scene's start, so the badges show the claimable count.
        /// </summary>
        private void Start()
        {
            GetAchievements();
        }

        /// <summary>
        /// Called when MonoBehaviour will be destroyed; unsubscribes and saves them.
        /// </summary>
        private void OnDestroy()
        {
            JBEvent.AchievementUpdated -= OnAchievementUpdated;
            SaveAchievements();
        }

        /// <summary>
        /// Called when the application is paused; saves them.
        /// </summary>
        /// <param name="pauseState"></param>
        private void OnApplicationPause(bool pauseState)
        {
            if (pauseState)
            {
                SaveAchievements();
            }
        }

        /// <summary>
        /// Gets the achievements, loading them first if needed.
        /// </summary>
        public JBAchievement[] GetAchievements()
        {
            if (achievements == null)
            {
                LoadAchievements();
            }
            return achievements;
        }

        /// <summary>
        /// Claims a completed achievement: it becomes CLAIMED and its reward points are paid as
        /// coins. Any other state is refused.
        /// </summary>
        public bool ClaimAchievement(string id)
        {
            JBAchievement achievement = GetAchievements().FirstOrDefault(a => a.ID == id);
            if (achievement == null || achievement.State != JBAchievementState.COMPLETED)
            {
                return false;
            }

            achievement.UpdateState(JBAchievementState.CLAIMED);
            JBPlayerManager.Instance.UpdateWalletCoins(achievement.RewardPoints, true);
            JBEvent.OnAchievementCountUpdated(CompletedCount());
            return true;
        }

        /// <summary>
        /// Every achievement on the event's key moves: to the value when it replaces, else by it.
        /// </summary>
        private void OnAchievementUpdated(object sender, AchievementArgs args)
        {
            foreach (JBAchievement achievement in GetAchievements().Where(a => a.AchievementKey == args.AchievementKey))
            {
                if (args.ReplaceValue)
                {
                    achievement.SetProgress(args.AchievementValue);
                }
                else
                {
                    achievement.UpdateProgress(args.AchievementValue);
                }
            }
            JBEvent.OnAchievementCountUpdated(CompletedCount());
        }

        /// <summary>
        /// The number of completed, not yet claimed, achievements.
        /// </summary>
        private int CompletedCount()
        {
            return achievements.Count(a => a.State == JBAchievementState.COMPLETED);
        }

        /// <summary>
        /// Loads them from the scene's data helper and tells the badges how many can be claimed.
        /// </summary>
        private void LoadAchievements()
        {
            dataHelper = FindObjectOfType<JBDataHelper>();
            achievements = dataHelper.AchievementsToData();
            JBEvent.OnAchievementCountUpdated(CompletedCount());
        }

        /// <summary>
        /// Saves them through the data helper, if they were loaded.
        /// </summary>
        private void SaveAchievements()
        {
            if (achievements != null)
            {
                dataHelper.SaveState(achievements);
            }
        }
    }
}
