using System;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;
using FENRIREL.JB.Models.Game;
using FENRIREL.JB.Events;
using FENRIREL.JB.UI;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;
using FENRIREL.JB.Utils.Helper;

namespace FENRIREL.JB.Managers
{
    /// <summary>
    /// Manager class to maintain the Missions of the game
    /// </summary>
	public class JBMissionManager : Singleton<JBMissionManager>
    {
        /// <summary>
        /// The completion UI ref
        /// </summary>
        private JBCompletionUI completionUI;

        /// <summary>
        /// The current objective in progress
        /// </summary>
        private int currentObjectiveIndex;

        /// <summary>
        /// The test objective index
        /// </summary>
        [SerializeField]
        private int testObjectiveIndex;

        /// <summary>
        /// The debug mode
        /// </summary>
        [SerializeField]
        private bool debugMode;

        /// <summary>
        /// The missions object read from file
        /// </summary>
        private JBMission[] missions;

        /// <summary>
        /// The helper reference to Data
        /// </summary>
        private JBDataHelper dataHelper;

        /// <summary>
        /// Called when the MonoBehaviour starts
        /// </summary>
        private void Start()
        {
            // In debug mode the saved mission index is overwritten before LoadMissions reads it,
            // so play starts at testObjectiveIndex instead of the stored progress.
            if (debugMode)
            {
                PlayerPrefs.SetInt("missionindexkey", testObjectiveIndex);
            }

            // The completion UI is optional; UpdateMission checks it for null before showing the
            // completion banner.
            completionUI = FindObjectOfType<JBCompletionUI>();
            LoadMissions();
        }

        /// <summary>
        /// Called when MonoBehaviour will be destroyed.
        /// </summary>
        private void OnDestroy()
        {
            // Progress and the current index are written on destroy, so missions advanced after
            // the last destroy are not persisted.
            SaveMissions();
        }

        /// <summary>
        /// Update Mission Progress
        /// </summary>
        public void UpdateMission(string missionKey, float progress)
        {
            //return if there are no missions
            if (missions == null || missions.Length == 0)
            {
                // A missing or empty mission array has nothing to advance.
                return;
            }

            //return if all missions are complete
            if (currentObjectiveIndex == missions.Length - 1 &&
                missions[currentObjectiveIndex].CurrentProgress == missions[currentObjectiveIndex].TargetProgress)
            {
                // The final mission stays current after completion, so "last index and progress at
                // target" is the only marker that every mission is done.
                return;
            }

            //Update progress if matches the key
            if (missions[currentObjectiveIndex].ID.Equals(missionKey))
            {
                // UpdateProgress returns true only on the call that completes the mission; the
                // reward, analytics event and index advance hang off that single true.
                if (missions[currentObjectiveIndex].UpdateProgress(progress))
                {
                    if (completionUI != null)
                    {
                        completionUI.SetData(LanguageManager.Instance.GetTextValue("str_43"), missions[currentObjectiveIndex].GetLocalizedName());
                    }

                    //Log Event to Google Analytics
                    GoogleAnalyticsHelper.Instance.LogEvent("Level Progression", "Misson Stats", missions[currentObjectiveIndex].GetLocalizedName(GameLanguage.English.ToString()) + " Completed", -1);

                    // The reward is granted before the index moves, so it always belongs to the
                    // mission just completed.
                    GiveReward(missions[currentObjectiveIndex]);
                    // The clamp keeps the index on the last mission after it completes. For
                    // example, with 5 missions, completing index 4 gives ++ to 5, clamped back to
                    // 4.
                    currentObjectiveIndex = Mathf.Clamp(++currentObjectiveIndex, 0, missions.Length - 1);

                    //Trigger events on mission completion, with the count of completed missions
                    JBEvent.OnAchievementUpdated(this, new AchievementArgs(missions.Count(m => m.CurrentProgress == m.TargetProgress), "ach_complete_mission", true));

                }

                //Update events on mission progress
                //If last mission is complete the update message will no be provided, if not show the current completion status and mission name
                if (currentObjectiveIndex == missions.Length - 1 && missions[currentObjectiveIndex].CurrentProgress == missions[currentObjectiveIndex].TargetProgress)
                {
                    // A progress of 1 of 1 with an empty ID shows the all-complete text as a full
                    // bar that no mission key can match.
                    JBEvent.OnMissionUpdated(this, new MissionArgs(string.Empty, LanguageManager.Instance.GetTextValue("str_58"), 1, 1, string.Empty));
                }
                else
                {
                    // The last argument previews the following mission's description and is empty
                    // when the current mission is the last one.
                    JBEvent.OnMissionUpdated(this, new MissionArgs(missions[currentObjectiveIndex].ID, missions[currentObjectiveIndex].GetLocalizedDescription(), missions[currentObjectiveIndex].CurrentProgress, missions[currentObjectiveIndex].TargetProgress, currentObjectiveIndex +1 < missions.Length ? missions[currentObjectiveIndex + 1].GetLocalizedDescription() : string.Empty));
                }
            }
        }

        /// <summary>
        /// Skip Current Mission
        /// </summary>
        public void SkipMission()
        {
            // The skip cost is deducted without checking the balance, so callers must check
            // affordability first, for example with CanPurchaseViaCoins.
            JBPlayerManager.Instance.UpdateWalletCoins(missions[currentObjectiveIndex].SkipCost, false);

            // Passing TargetProgress as the progress completes the mission through the normal
            // path, which includes the reward and events.
            UpdateMission(missions[currentObjectiveIndex].ID, missions[currentObjectiveIndex].TargetProgress);
        }

        /// <summary>
        /// Returns skip mission Cost
        /// </summary>        
        /// <returns></returns>
        public int GetSkipMissionCost()
        {
            return missions[currentObjectiveIndex].SkipCost;
        }

        /// <summary>
        /// Load Missions
        /// </summary>
        private void LoadMissions()
        {
            dataHelper = FindObjectOfType<JBDataHelper>();

            if (dataHelper != null)
            {
                // The index comes from PlayerPrefs while the mission progress comes from the data
                // helper, so the two stores must stay in step.
                currentObjectiveIndex = PlayerPrefs.GetInt("missionindexkey", 0);
                missions = dataHelper.MissionsToData();

                if (missions == null)
                {
                    MyDebug.Log("Unable to fetch missions");
                }

                //Do not update the mission HUD if last mission is complete
                else if (currentObjectiveIndex == missions.Length - 1 && missions[currentObjectiveIndex].CurrentProgress == missions[currentObjectiveIndex].TargetProgress)
                {
                    // This is the same all-complete HUD state that UpdateMission sends after the
                    // final mission.
                    JBEvent.OnMissionUpdated(this, new MissionArgs(string.Empty, LanguageManager.Instance.GetTextValue("str_58"), 1, 1, string.Empty));
                }
                else
                {
                    JBEvent.OnMissionUpdated(this, new MissionArgs(missions[currentObjectiveIndex].ID, missions[currentObjectiveIndex].GetLocalizedDescription(), missions[currentObjectiveIndex].CurrentProgress, missions[currentObjectiveIndex].TargetProgress, currentObjectiveIndex + 1 < missions.Length ? missions[currentObjectiveIndex + 1].GetLocalizedDescription() : string.Empty));
                }
            }
        }

        /// <summary>
        /// Save Mission Progress
        /// </summary>
        private void SaveMissions()
        {
            if (dataHelper != null)
            {
                // The missions are saved only when the data helper was found, but the index is
                // saved regardless.
                dataHelper.SaveState(missions);
            }

            //Saving the current mission index
            PlayerPrefs.SetInt("missionindexkey", currentObjectiveIndex);
        }

        /// <summary>
        /// Gives Reward for every completion of Mission
        /// </summary>
        /// <param name="mission">The mission.</param>
        private void GiveReward(JBMission mission)
        {
            // UpdateXP may level the player up in the same call when the XP crosses MAX_XP.
            JBPlayerManager.Instance.UpdateXP(mission.XP);
            JBPlayerManager.Instance.UpdateWalletCoins(mission.Coins, true);
            JBPlayerManager.Instance.UpdateWalletGems(mission.Gems, true);
            // The achievement event is sent the mission's coin amount rather than the mission
            // index.
            JBEvent.OnAchievementUpdated(this, new AchievementArgs(mission.Coins, "ach_complete_coin", false));
        }
    }
}
