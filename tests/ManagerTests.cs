using System;
using System.IO;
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

// The rules of the game's managers: achievements, language, level-up.
public class ManagerTests : SceneTest
{
    public ManagerTests()
    {
        Engine.Reset();
        Engine.ResourcesPath = FindResources();
        Engine.PrefsPath = prefs;
    }

    private static string FindResources()
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "src", "Resources")))
        {
            dir = dir.Parent;
        }
        return Path.Combine(dir.FullName, "src", "Resources");
    }

    // A scene's data helper with the shipped achievements file, its player and achievement managers;
    // the player state is the built-in one (100 coins).
    private static void Scene()
    {
        JBDataHelper helper = new GameObject("Data").AddComponent<JBDataHelper>();
        typeof(JBDataHelper).GetField("usePlayerPrefs", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(helper, true);
        typeof(JBDataHelper).GetField("achievementsDataFile", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(helper, Resources.Load<TextAsset>(JBConstants.ACHIEVEMENTS_DATA_FILE_PATH));
        new GameObject("Managers").AddComponent<JBPlayerManager>().gameObject.AddComponent<JBAchievementManager>();
        Engine.Frame();
    }

    private static JBAchievement Achievement(string id)
    {
        return JBAchievementManager.Instance.GetAchievements().Single(a => a.ID == id);
    }

    [Fact]
    public void AchievementsMoveOnTheirKeyByReplacingOrAdding()
    {
        Scene();
        int count = -1;
        Action<int> counter = c => count = c;
        JBEvent.AchievementCountUpdated += counter;
        try
        {
            // Missions raise the completed-mission count to replace; twice the same value stays at it.
            JBEvent.OnAchievementUpdated(this, new AchievementArgs(2, JBConstants.ACHIEVEMENT_MISSION_KEY, true));
            JBEvent.OnAchievementUpdated(this, new AchievementArgs(2, JBConstants.ACHIEVEMENT_MISSION_KEY, true));
            Assert.Equal(JBAchievementState.COMPLETED, Achievement("ach_first_mission").State);
            Assert.Equal(2, Achievement("ach_three_missions").CurrentProgress);
            Assert.Equal(JBAchievementState.INPROGRESS, Achievement("ach_three_missions").State);
            Assert.Equal(1, count);

            // Coins rewarded are added up.
            JBEvent.OnAchievementUpdated(this, new AchievementArgs(5, JBConstants.ACHIEVEMENT_COLLECT_COIN_KEY, false));
            JBEvent.OnAchievementUpdated(this, new AchievementArgs(5, JBConstants.ACHIEVEMENT_COLLECT_COIN_KEY, false));
            Assert.Equal(10, Achievement("ach_mission_coins_25").CurrentProgress);
            Assert.Equal(2, Achievement("ach_three_missions").CurrentProgress);

            // Another key moves nothing.
            JBEvent.OnAchievementUpdated(this, new AchievementArgs(50, JBConstants.ACHIEVEMENT_PREY_KEY, false));
            Assert.Equal(10, Achievement("ach_mission_coins_25").CurrentProgress);
            Assert.Equal(1, count);
        }
        finally
        {
            JBEvent.AchievementCountUpdated -= counter;
        }
    }

    [Fact]
    public void OnlyACompletedAchievementIsClaimedPaidOnceAndKept()
    {
        Scene();
        JBEvent.OnAchievementUpdated(this, new AchievementArgs(1, JBConstants.ACHIEVEMENT_MISSION_KEY, true));

        Assert.False(JBAchievementManager.Instance.ClaimAchievement("ach_three_missions"));
        Assert.Equal(100, JBPlayerManager.Instance.GetPlayerStat(JBAttributeType.COIN));

        Assert.True(JBAchievementManager.Instance.ClaimAchievement("ach_first_mission"));
        Assert.Equal(JBAchievementState.CLAIMED, Achievement("ach_first_mission").State);
        Assert.Equal(120, JBPlayerManager.Instance.GetPlayerStat(JBAttributeType.COIN));

        Assert.False(JBAchievementManager.Instance.ClaimAchievement("ach_first_mission"));
        Assert.Equal(120, JBPlayerManager.Instance.GetPlayerStat(JBAttributeType.COIN));

        // Saved when the manager goes, loaded by the next one.
        Engine.Reset();
        Scene();
        Assert.Equal(JBAchievementState.CLAIMED, Achievement("ach_first_mission").State);
    }

    [Fact]
    public void LanguageSwitchesTextsIsKeptAndUnknownKeysFallBack()
    {
        Scene();
        LanguageManager language = LanguageManager.Instance;
        Assert.Equal(GameLanguage.English, language.CurrentLanguage);
        Assert.Equal("OK", language.GetTextValue(JBConstants.POPUP_OK_TEXT));

        JBEvent.OnLanguageChanged(GameLanguage.Spanish);
        Assert.Equal("Aceptar", language.GetTextValue(JBConstants.POPUP_OK_TEXT));
        Assert.Equal("OK", language.GetTextValue(JBConstants.POPUP_OK_TEXT, GameLanguage.English.ToString()));

        // An unknown key gives nothing, so the looked-up object shows its own text.
        Assert.Equal(string.Empty, language.GetTextValue("Find Herb"));
        Assert.Equal("Find Herb", new JBAchievement("a", "Find Herb", "d", 0, 1, 0, JBAchievementState.LOCKED, "k").GetLocalizedName());

        Engine.Reset();
        Scene();
        Assert.Equal(GameLanguage.Spanish, LanguageManager.Instance.CurrentLanguage);
        Assert.Equal("Aceptar", LanguageManager.Instance.GetTextValue(JBConstants.POPUP_OK_TEXT));
    }

    [Fact]
    public void LevelUpPanelOpensOnlyWhenTheLevelRises()
    {
        Scene();
        GameObject hud = new GameObject("HUD");
        hud.SetActive(false);
        hud.AddComponent<InGameUiManager>();
        Engine.FillSerializedFields(hud);
        hud.SetActive(true);
        GameObject panel = Engine.Find("levelUpMenu");
        panel.SetActive(false);

        // Every game starts at level 1: no rise.
        GameManager.Instance.UpdateLevel(1);
        Assert.False(panel.activeSelf);
        GameManager.Instance.UpdateLevel(2);
        Assert.True(panel.activeSelf);

        // The same level again is no rise either.
        panel.SetActive(false);
        GameManager.Instance.UpdateLevel(2);
        Assert.False(panel.activeSelf);
        GameManager.Instance.UpdateLevel(3);
        Assert.True(panel.activeSelf);
    }
}
