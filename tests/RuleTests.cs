/*
 * Checks the model rules directly, without managers: stat caps and floors, inventory stacking and
 * removal, mission and achievement progress, and a save-then-load round trip of the player state.
 * Most tests build model objects directly. The save test is different: it saves with one data
 * helper, resets the engine, and loads with a second helper, so the loaded values can only come
 * from the prefs file.
 */
using System.Collections.Generic;
using System.Reflection;
using FENRIREL.JB.Models.Common;
using FENRIREL.JB.Models.Game;
using FENRIREL.JB.Models.Misc;
using FENRIREL.JB.Models.Player;
using FENRIREL.JB.Models.Wallet;
using FENRIREL.JB.Utils.Enums;
using FENRIREL.JB.Utils.Helper;
using UnityEngine;
using Xunit;

public class RuleTests : SceneTest
{
    /// <summary>
    /// These tests load no shipped data, so they need only the prefs path.
    /// </summary>
    public RuleTests()
    {
        Engine.Reset();
        Engine.PrefsPath = prefs;
    }

    private static JBInventoryItem Item(string id, JBItemType type, int count)
    {
        // The id fills every string argument, and the attribute list is empty, so only the type
        // and the count matter.
        return new JBInventoryItem(id, id, new List<JBAttribute>(), id, type, count);
    }

    private static JBDataHelper DataHelper()
    {
        JBDataHelper helper = new GameObject("Data").AddComponent<JBDataHelper>();
        // Prefs storage is switched on by reflection because the field is private.
        typeof(JBDataHelper).GetField("usePlayerPrefs", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(helper, true);
        return helper;
    }

    [Fact]
    public void StatsAddUpToMaxConsumeDownToZeroAndReset()
    {
        // Judging by the save test's asserts, this seeds level 1, energy 90 and health 0.
        JBPlayerStats stats = new JBPlayerStats(0, 1, 90, 0);
        stats.CalculateJBStats(new List<JBAttribute> { new JBAttribute(JBAttributeType.MAX_ENERGY, 100), new JBAttribute(JBAttributeType.ENERGY, 90) });

        // 90 + 25 = 115 is capped at MAX_ENERGY 100.
        stats.UpdatePlayerStat(JBAttributeType.ENERGY, 25, true, false);
        Assert.Equal(100, stats.GetPlayerStat(JBAttributeType.ENERGY));
        // Subtracting 130 from 100 would give -30, so it floors at 0.
        stats.UpdatePlayerStat(JBAttributeType.ENERGY, 130, false, false);
        Assert.Equal(0, stats.GetPlayerStat(JBAttributeType.ENERGY));
        // With the last flag true, the value is set outright to 42.5 instead of added.
        stats.UpdatePlayerStat(JBAttributeType.ENERGY, 42.5f, false, true);
        Assert.Equal(42.5f, stats.GetPlayerStat(JBAttributeType.ENERGY));

        // A stat or cap not held yet reads as 0: a shield without its cap, health not seeded.
        stats.UpdatePlayerStat(JBAttributeType.SHIELD, 5, true, false);
        stats.UpdatePlayerStat(JBAttributeType.HEALTH, 5, false, false);
        // The shield keeps its 5 even though no cap is held.
        Assert.Equal(5, stats.GetPlayerStat(JBAttributeType.SHIELD));
    }

    [Fact]
    public void InventoryStacksAndRemovesPartlyOrWhole()
    {
        // The nulls give an empty inventory.
        JBPlayerInventory inventory = new JBPlayerInventory(null, null);
        inventory.AddItemToInventory("herb", Item("herb", JBItemType.HERB, 2));
        // A second add under the same key stacks into one entry, so 2 + 3 = 5.
        inventory.AddItemToInventory("herb", Item("herb", JBItemType.HERB, 3));
        Assert.Single(inventory.InventoryItems);
        Assert.Equal(5, inventory.InventoryItems["herb"].ItemCount);

        // Removing 6 of 5 fails and changes nothing, so removing 2 next leaves 3.
        Assert.False(inventory.RemoveItemFromInventory("herb", true, 6));
        Assert.True(inventory.RemoveItemFromInventory("herb", true, 2));
        Assert.Equal(3, inventory.InventoryItems["herb"].ItemCount);
        // Taking the rest removes the key itself.
        Assert.True(inventory.RemoveItemFromInventory("herb", true, 3));
        Assert.False(inventory.InventoryItems.ContainsKey("herb"));

        inventory.AddItemToInventory("meat", Item("meat", JBItemType.MEAT, 4));
        // With false, the whole entry goes, even though only 1 of the 4 was asked for.
        Assert.True(inventory.RemoveItemFromInventory("meat", false, 1));
        Assert.Empty(inventory.InventoryItems);
    }

    [Fact]
    public void MissionCompletesAtItsTarget()
    {
        JBMission mission = new JBMission("m", "M", "d", 3, 0, 10, 1, 5, 10);
        // 2 is below the target of 3.
        Assert.False(mission.UpdateProgress(2));
        Assert.True(mission.UpdateProgress(4));
        // Progress past the target is held at 3.
        Assert.Equal(3, mission.CurrentProgress);
        Assert.False(mission.SetProgress(-1));
        // A negative value is clamped to 0 and does not count as completion.
        Assert.Equal(0, mission.CurrentProgress);
    }

    [Fact]
    public void AchievementCompletesThenIgnoresProgress()
    {
        JBAchievement achievement = new JBAchievement("a", "A", "d", 10, 10, 0, JBAchievementState.LOCKED, "key");
        // From LOCKED, 8 of 10 moves the achievement to INPROGRESS.
        Assert.Equal(JBAchievementState.INPROGRESS, achievement.UpdateProgress(8));
        // 8 + 5 = 13 reaches 10, so it completes, and the progress is held at 10.
        Assert.Equal(JBAchievementState.COMPLETED, achievement.UpdateProgress(5));
        Assert.Equal(JBAchievementState.COMPLETED, achievement.SetProgress(0));
        // Once completed, SetProgress(0) is ignored and the progress stays at 10.
        Assert.Equal(10, achievement.CurrentProgress);

        achievement.UpdateState(JBAchievementState.CLAIMED);
        // A claimed achievement stays claimed whatever progress it is given.
        Assert.Equal(JBAchievementState.CLAIMED, achievement.UpdateProgress(1));
    }

    [Fact]
    public void SavedPlayerStateReloadsWithFractionalEnergy()
    {
        Dictionary<string, JBInventoryItem> items = new Dictionary<string, JBInventoryItem> { { "meat", Item("meat", JBItemType.MEAT, 2) } };
        // The fractional energy and health show that these values are saved and loaded as floats,
        // not rounded.
        DataHelper().SaveState(new JBPlayerState(new JBWallet(5, 6), new JBPlayerInventory(items, null), new JBPlayerStats(10, 2, 57.3f, 80.5f)));
        Engine.Reset();
        // The reset drops everything held in memory, and setting the path again points the new
        // engine at the same file.
        Engine.PrefsPath = prefs;

        JBPlayerState state = DataHelper().PlayerJsonToData();
        Assert.Equal(57.3f, state.PlayerStats.Energy);
        Assert.Equal(80.5f, state.PlayerStats.Health);
        Assert.Equal(2, state.PlayerStats.Level);
        Assert.Equal(6, state.Wallet.Gems);
        Assert.Equal(2, state.Inventory.InventoryItems["meat"].ItemCount);
    }
}
