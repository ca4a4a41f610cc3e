/*
 * Checks two manager rules inside a built scene: achievements advance by their key, and the
 * level-up panel opens only when the level rises. Each test resets the engine, points it at the
 * game's resources and at its own prefs file, and then builds the data helper and managers through
 * Scene. Only after that does it raise achievement events or call the game manager. The base
 * fixture resets the scene and deletes the prefs file after each test.
 */
using System;
using System.Linq;
using System.Reflection;
using FENRIREL.JB.Events;
using FENRIREL.JB.Managers;
using FENRIREL.JB.Models.Game;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;
using FENRIREL.JB.Utils.Helper;
using UnityEngine;
using Xunit;

// The rules of the game's managers: achievements, level-up.
public class ManagerTests : SceneTest
{
    /// <summary>
    /// Reset runs first so that no objects from an earlier test carry over, and each test saves to
    /// its own new temp file.
    /// </summary>
    public ManagerTests()
    {
        Engine.Reset();
        Engine.ResourcesPath = Host.FindResources();
        Engine.PrefsPath = prefs;
    }

    // A scene's data helper with the shipped achievements file, its player and achievement managers;
    // the player state is the built-in one.
    private static void Scene()
    {
        JBDataHelper helper = new GameObject("Data").AddComponent<JBDataHelper>();
        // These private fields are set by reflection, as the inspector would set them: prefs
        // storage on, and the shipped achievements asset as the data file.
        typeof(JBDataHelper).GetField("usePlayerPrefs", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(helper, true);
        typeof(JBDataHelper).GetField("achievementsDataFile", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(helper, Resources.Load<TextAsset>(JBConstants.ACHIEVEMENTS_DATA_FILE_PATH));
        new GameObject("Managers").AddComponent<JBPlayerManager>().gameObject.AddComponent<JBAchievementManager>();
        // One frame runs the new components' start-up before any test queries the managers.
        Engine.Frame();
    }

    private static JBAchievement Achievement(string id)
    {
        // Single throws if the id is missing or appears twice, so a changed id in the data file
        // fails the test here.
        return JBAchievementManager.Instance.GetAchievements().Single(a => a.ID == id);
    }

    [Fact]
    public void AchievementsMoveOnTheirKeyByReplacingOrAdding()
    {
        Scene();
        // The value -1 shows that no count has been received yet; the handler keeps only the
        // latest value sent.
        int count = -1;
        Action<int> counter = c => count = c;
        JBEvent.AchievementCountUpdated += counter;
        try
        {
            // Missions raise the completed-mission count to replace; twice the same value stays at it.
            JBEvent.OnAchievementUpdated(this, new AchievementArgs(2, JBConstants.ACHIEVEMENT_MISSION_KEY, true));
            // Sending 2 twice leaves the progress at 2, not 4, because mission updates replace the
            // value.
            JBEvent.OnAchievementUpdated(this, new AchievementArgs(2, JBConstants.ACHIEVEMENT_MISSION_KEY, true));
            Assert.Equal(JBAchievementState.COMPLETED, Achievement("ach_first_mission").State);
            Assert.Equal(2, Achievement("ach_three_missions").CurrentProgress);
            Assert.Equal(JBAchievementState.INPROGRESS, Achievement("ach_three_missions").State);
            // After the two mission updates, the last count sent is 1.
            Assert.Equal(1, count);

            // Coins rewarded are added up.
            JBEvent.OnAchievementUpdated(this, new AchievementArgs(5, JBConstants.ACHIEVEMENT_COLLECT_COIN_KEY, false));
            // The flag is false here, so 5 + 5 gives 10, while the mission achievement stays at 2.
            JBEvent.OnAchievementUpdated(this, new AchievementArgs(5, JBConstants.ACHIEVEMENT_COLLECT_COIN_KEY, false));
            Assert.Equal(10, Achievement("ach_mission_coins_25").CurrentProgress);
            Assert.Equal(2, Achievement("ach_three_missions").CurrentProgress);

            // Another key moves nothing.
            JBEvent.OnAchievementUpdated(this, new AchievementArgs(50, JBConstants.ACHIEVEMENT_PREY_KEY, false));
            Assert.Equal(10, Achievement("ach_mission_coins_25").CurrentProgress);
            // The count is still 1 after the coin and prey updates.
            Assert.Equal(1, count);
        }
        finally
        {
            // Removing the handler in finally keeps the static event from holding it after a
            // failed assert.
            JBEvent.AchievementCountUpdated -= counter;
        }
    }

    [Fact]
    public void LevelUpPanelOpensOnlyWhenTheLevelRises()
    {
        Scene();
        GameObject hud = new GameObject("HUD");
        // The object stays inactive while its component is added and its serialized fields are
        // filled, so the component's start-up sees the references already set.
        hud.SetActive(false);
        hud.AddComponent<InGameUiManager>();
        Engine.FillSerializedFields(hud);
        hud.SetActive(true);
        // The panel is hidden first so each check starts from closed.
        GameObject panel = Engine.Find("levelUpMenu");
        panel.SetActive(false);

        // Every game starts at level 1: no rise.
        GameManager.Instance.UpdateLevel(1);
        Assert.False(panel.activeSelf);
        GameManager.Instance.UpdateLevel(2);
        // A rise from 1 to 2 opens it.
        Assert.True(panel.activeSelf);

        // The same level again is no rise either.
        panel.SetActive(false);
        // The panel is hidden again, so the next assert shows that a second 2 does not reopen it.
        GameManager.Instance.UpdateLevel(2);
        Assert.False(panel.activeSelf);
        GameManager.Instance.UpdateLevel(3);
        Assert.True(panel.activeSelf);
    }
}
