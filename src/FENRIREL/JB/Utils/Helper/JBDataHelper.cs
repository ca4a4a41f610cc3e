/*
 * Persists and restores game data as JSON strings in Unity PlayerPrefs, using Newtonsoft.Json
 * through ToJson and JBUtil.ToObject. The SaveState overloads serialize their argument with type
 * names under a fixed key and flush PlayerPrefs. The load methods read a PlayerPrefs key; when it
 * is absent, they fall back to an assigned TextAsset and then to a built-in default, while
 * LevelsToData always parses a fixed inline list. Saves and loads both check usePlayerPrefs: when
 * it is off, saves write nothing and loads return null. LoadFile is a separate path that reads a
 * language-specific text resource.
 */
using System;
using System.Collections.Generic;
using FENRIREL.JB.Models.Common;
using FENRIREL.JB.Models.Game;
using FENRIREL.JB.Models.Player;
using FENRIREL.JB.Models.Wallet;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;
using FENRIREL.JB.Utils.Helper;
using UnityEngine;
using FENRIREL.JB.Models.Misc;
using Newtonsoft.Json;
using FENRIREL.JB.Managers;

namespace FENRIREL.JB.Utils.Helper
{
    /// <summary>
    /// A component so that its TextAsset fallbacks and the usePlayerPrefs switch can be set in the
    /// Inspector. The persistence methods read only these serialized fields and PlayerPrefs, and
    /// keep no other state between calls.
    /// </summary>
    public class JBDataHelper : MonoBehaviour
    {

        /// <summary>
        /// Fallback JSON for the player state, used only when no playerstate key exists in
        /// PlayerPrefs. When it is unassigned, the inline default in PlayerJsonToData is used
        /// instead.
        /// </summary>
        [SerializeField] private TextAsset playerDataFile;

        /// <summary>
        /// Fallback for the store catalogue when storestate is absent. When it is unassigned, an
        /// inline catalogue is used.
        /// </summary>
        [SerializeField] private TextAsset storeDataFile;

        /// <summary>
        /// Fallback for the character list. When it is unassigned, the fallback is an empty string
        /// rather than inline JSON.
        /// </summary>
        [SerializeField] private TextAsset characterDataFile;

        /// <summary>
        /// Fallback for the stage list read under worldstate. When it is unassigned, the fallback
        /// is an empty string.
        /// </summary>
        [SerializeField] private TextAsset stageDataFile;

        /// <summary>
        /// Fallback for the achievements list. When it is unassigned, the fallback is an empty
        /// string.
        /// </summary>
        [SerializeField] private TextAsset achievementsDataFile;

        /// <summary>
        /// Fallback for the missions list. When it is unassigned, an inline mission list is used.
        /// </summary>
        [SerializeField] private TextAsset missionsDataFile;

        /// <summary>
        /// When false, every SaveState call returns without writing and every load method except
        /// LoadFile returns null, whatever TextAssets are assigned.
        /// </summary>
        [SerializeField] private bool usePlayerPrefs;

        #region Properties

        public bool IsFirstRun
        {
            get
            {
                // The playerstate key is written only by SaveState(JBPlayerState) with
                // usePlayerPrefs on. With that flag off, this stays true across sessions, and
                // deleting the key makes the game count as a first run again.
                return !PlayerPrefs.HasKey("playerstate");
            }
        }

        #endregion
        private void Awake()
        {
        }

        // Helper Methods
        private void DataToJson()
        {
            // Builds a sample achievement array that includes a null entry, then prints its
            // compact JSON without type names to the console.
            var bombs = new JBAchievement[]
            {
                null,
                new JBAchievement(string.Empty, "kill", "kill them all", 10, 100f, 0.0f,
                    JBAchievementState.LOCKED, "Prey"),
            };
            var json = bombs.ToJson(Newtonsoft.Json.Formatting.None, TypeNameHandling.None);
            print(json);
        }

        /// <summary>
        /// Uses TypeNameHandling.All, so the JSON carries a $type entry for each object and
        /// collection. This matches the format of the inline player default and the setting
        /// PlayerJsonToData deserializes with.
        /// </summary>
        private string DataToJson(object state)
        {
            return state.ToJson(Newtonsoft.Json.Formatting.None, TypeNameHandling.All);
        }
        /// <summary>
        /// With usePlayerPrefs off, the call does nothing and logs nothing. With it on, a null
        /// state is logged and skipped, which leaves any previously stored JSON in place instead of
        /// erasing it.
        /// </summary>
        public void SaveState(JBPlayerState state)
        {
            if (usePlayerPrefs)
            {
                if (state == null)
                {
                    MyDebug.LogError("Player is null. Won't save in state");
                    return;
                }
                // Overwrites the whole player blob under playerstate. IsFirstRun checks this key,
                // so the first successful save ends the first-run state.
                PlayerPrefs.SetString("playerstate", DataToJson(state));
                // Flushes PlayerPrefs to persistent storage immediately rather than waiting for
                // the application to quit. Each overload pays this write cost on every call.
                PlayerPrefs.Save();
            }
        }

        public void SaveState(JBStore state)
        {
        }

        /// <summary>
        /// Uses the same gate and null check as the player overload. The whole array is written, so
        /// saving one changed achievement serializes all of them.
        /// </summary>
        public void SaveState(JBAchievement[] achievements)
        {
            if (usePlayerPrefs)
            {
                if (achievements == null)
                {
                    MyDebug.LogError("Achievements are null. Won't save in state");
                    return;
                }
                // Written under achievementkey, the same key AchievementsToData reads back.
                PlayerPrefs.SetString("achievementkey", DataToJson(achievements));
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Same gate and null check. The array is stored whole under characterstate.
        /// </summary>
        public void SaveState(CharacterItem[] characters)
        {
            if (usePlayerPrefs)
            {
                if (characters == null)
                {
                    MyDebug.LogError("Characters are null. Won't save in state");
                    return;
                }
                // characterstate is the key CharacterJsonToData reads, so both names must change
                // together.
                PlayerPrefs.SetString("characterstate", DataToJson(characters));
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Same gate and null check. The stage array is stored whole.
        /// </summary>
        public void SaveState(StageItem[] stages)
        {
            if (usePlayerPrefs)
            {
                if (stages == null)
                {
                    MyDebug.LogError("Stages are null. Won't save in state");
                    return;
                }
                // Stages are stored under worldstate, not a stage-named key. StageJsonToData reads
                // the same name, so the two must change together.
                PlayerPrefs.SetString("worldstate", DataToJson(stages));
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Same gate and null check. The mission array is stored whole.
        /// </summary>
        public void SaveState(JBMission[] missions)
        {
            if (usePlayerPrefs)
            {
                if (missions == null)
                {
                    MyDebug.LogError("Missions are null. Won't save in state");
                    return;
                }
                // missionkey is the key MissionsToData reads back.
                PlayerPrefs.SetString("missionkey", DataToJson(missions));
                PlayerPrefs.Save();
            }
        }
        
        /// <summary>
        /// Returns null when usePlayerPrefs is off, so callers must handle a missing state even on
        /// a first run.
        /// </summary>
        public JBPlayerState PlayerJsonToData()
        {
            if (usePlayerPrefs)
            {
                // The sources are tried in order: the saved playerstate JSON, then the
                // playerDataFile text, then an inline default with type names. The inline default
                // gives 100 coins and 100 gems, an empty inventory, one selected character, and
                // level 1 with 0 XP.
                var jsonString = PlayerPrefs.GetString("playerstate", playerDataFile != null ? playerDataFile.text : "{\"$type\":\"FENRIREL.JB.Models.Player.JBPlayerState, Assembly-CSharp\",\"Wallet\":{\"$type\":\"FENRIREL.JB.Models.Wallet.JBWallet, Assembly-CSharp\",\"Coins\":100,\"Gems\":100},\"Inventory\":{\"$type\":\"FENRIREL.JB.Models.Player.JBPlayerInventory, Assembly-CSharp\",\"InventoryItems\":{\"$type\":\"System.Collections.Generic.Dictionary`2[[System.String, mscorlib],[FENRIREL.JB.Models.Common.JBInventoryItem, Assembly-CSharp]], mscorlib\"},\"Characters\":{\"$type\":\"System.Collections.Generic.Dictionary`2[[System.String, mscorlib],[FENRIREL.JB.Models.Common.JBCharacter, Assembly-CSharp]], mscorlib\",\"character1\":{\"$type\":\"FENRIREL.JB.Models.Common.JBCharacter, Assembly-CSharp\",\"Description\":\"This is a default character\",\"IsSelected\":true,\"CharacterAttributes\":{\"$type\":\"System.Collections.Generic.List`1[[FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp]], mscorlib\",\"$values\":[{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":100.0,\"AttributeType\":4},{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":100.0,\"AttributeType\":3},{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":100.0,\"AttributeType\":6},{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":100.0,\"AttributeType\":5},{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":50.0,\"AttributeType\":10}]},\"ID\":\"character1\",\"Name\":\"Default Character\"}}},\"PlayerStats\":{\"$type\":\"FENRIREL.JB.Models.Player.JBPlayerStats, Assembly-CSharp\",\"Xp\":0,\"Level\":1}}");
                // Deserializes with TypeNameHandling.All, the same setting SaveState writes with,
                // so the $type entries decide which concrete types are built.
                var state = JBUtil.ToObject<JBPlayerState>(jsonString, TypeNameHandling.All);
                return state;
            }
            
            return null;
        }

        /// <summary>
        /// Reads storestate. When that key is missing, it uses the storeDataFile text, or an inline
        /// catalogue when no asset is assigned. It returns null when usePlayerPrefs is off.
        /// </summary>
        public JBStore StoreJsonToData()
        {
            if (usePlayerPrefs)
            {
                // The inline catalogue lists coin and gem packs, plus herb, energy and meat items
                // in single and bundled counts. Each entry has an ItemCount and a price string;
                // for example, coinsb2 gives 500 coins for 2.99 and herbb1 gives 4 herbs for 2.99.
                var jsonString = PlayerPrefs.GetString("storestate", storeDataFile != null ? storeDataFile.text : "{\"$type\":\"FENRIREL.JB.Models.Game.JBStore, Assembly-CSharp\",\"StoreItems\":{\"$type\":\"System.Collections.Generic.Dictionary`2[[System.String, mscorlib],[FENRIREL.JB.Models.Common.JBStoreItem, Assembly-CSharp]], mscorlib\",\"coinsb1\":{\"$type\":\"FENRIREL.JB.Models.Common.JBStoreItem, Assembly-CSharp\",\"ItemCount\":100,\"ItemCost\":\"0.99\",\"Description\":\"Pack of 100 Coins\",\"ItemType\":0,\"ItemAttributes\":null,\"ID\":\"coinsb1\",\"Name\":\"Coins B1\"},\"coinsb2\":{\"$type\":\"FENRIREL.JB.Models.Common.JBStoreItem, Assembly-CSharp\",\"ItemCount\":500,\"ItemCost\":\"2.99\",\"Description\":\"Pack of 500 Coins\",\"ItemType\":0,\"ItemAttributes\":null,\"ID\":\"coinsb2\",\"Name\":\"Coins B2\"},\"coinsb3\":{\"$type\":\"FENRIREL.JB.Models.Common.JBStoreItem, Assembly-CSharp\",\"ItemCount\":1000,\"ItemCost\":\"4.99\",\"Description\":\"Pack of 1000 Coins\",\"ItemType\":0,\"ItemAttributes\":null,\"ID\":\"coinsb3\",\"Name\":\"Coins B3\"},\"gemsb1\":{\"$type\":\"FENRIREL.JB.Models.Common.JBStoreItem, Assembly-CSharp\",\"ItemCount\":50,\"ItemCost\":\"2.99\",\"Description\":\"Pack of 50 Gems\",\"ItemType\":1,\"ItemAttributes\":null,\"ID\":\"gemsb1\",\"Name\":\"Gems B1\"},\"gemsb2\":{\"$type\":\"FENRIREL.JB.Models.Common.JBStoreItem, Assembly-CSharp\",\"ItemCount\":100,\"ItemCost\":\"4.99\",\"Description\":\"Pack of 100 Gems\",\"ItemType\":1,\"ItemAttributes\":null,\"ID\":\"gemsb2\",\"Name\":\"Gems B2\"},\"gemsb3\":{\"$type\":\"FENRIREL.JB.Models.Common.JBStoreItem, Assembly-CSharp\",\"ItemCount\":250,\"ItemCost\":\"8.99\",\"Description\":\"Pack of 250 Gems\",\"ItemType\":1,\"ItemAttributes\":null,\"ID\":\"gemsb3\",\"Name\":\"Gems B3\"},\"herb\":{\"$type\":\"FENRIREL.JB.Models.Common.JBStoreItem, Assembly-CSharp\",\"ItemCount\":1,\"ItemCost\":\"0.99\",\"Description\":\"Herb to gain health.\",\"ItemType\":2,\"ItemAttributes\":{\"$type\":\"System.Collections.Generic.List`1[[FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp]], mscorlib\",\"$values\":[{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":5,\"AttributeType\":2},{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":50,\"AttributeType\":5}]},\"ID\":\"herb\",\"Name\":\"Health Herb\"},\"herbb1\":{\"$type\":\"FENRIREL.JB.Models.Common.JBStoreItem, Assembly-CSharp\",\"ItemCount\":4,\"ItemCost\":\"2.99\",\"Description\":\"Herb to gain health.\",\"ItemType\":2,\"ItemAttributes\":{\"$type\":\"System.Collections.Generic.List`1[[FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp]], mscorlib\",\"$values\":[{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":5,\"AttributeType\":2},{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":50,\"AttributeType\":5}]},\"ID\":\"herbb1\",\"Name\":\"Health Herb B1\"},\"herbb2\":{\"$type\":\"FENRIREL.JB.Models.Common.JBStoreItem, Assembly-CSharp\",\"ItemCount\":8,\"ItemCost\":\"4.99\",\"Description\":\"Herb to gain health.\",\"ItemType\":2,\"ItemAttributes\":{\"$type\":\"System.Collections.Generic.List`1[[FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp]], mscorlib\",\"$values\":[{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":5,\"AttributeType\":2},{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":50,\"AttributeType\":5}]},\"ID\":\"herbb2\",\"Name\":\"Health Herb B2\"},\"energy\":{\"$type\":\"FENRIREL.JB.Models.Common.JBStoreItem, Assembly-CSharp\",\"ItemCount\":1,\"ItemCost\":\"0.99\",\"Description\":\"Energy\",\"ItemType\":4,\"ItemAttributes\":{\"$type\":\"System.Collections.Generic.List`1[[FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp]], mscorlib\",\"$values\":[{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":10000000,\"AttributeType\":3}]},\"ID\":\"energy\",\"Name\":\"Energy\"},\"energyb1\":{\"$type\":\"FENRIREL.JB.Models.Common.JBStoreItem, Assembly-CSharp\",\"ItemCount\":4,\"ItemCost\":\"2.99\",\"Description\":\"Energy\",\"ItemType\":4,\"ItemAttributes\":{\"$type\":\"System.Collections.Generic.List`1[[FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp]], mscorlib\",\"$values\":[{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":10000000,\"AttributeType\":3}]},\"ID\":\"energyb1\",\"Name\":\"Energy B1\"},\"energyb2\":{\"$type\":\"FENRIREL.JB.Models.Common.JBStoreItem, Assembly-CSharp\",\"ItemCount\":8,\"ItemCost\":\"4.99\",\"Description\":\"Energy\",\"ItemType\":4,\"ItemAttributes\":{\"$type\":\"System.Collections.Generic.List`1[[FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp]], mscorlib\",\"$values\":[{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":10000000,\"AttributeType\":3}]},\"ID\":\"energyb2\",\"Name\":\"Energy B2\"},\"meat\":{\"$type\":\"FENRIREL.JB.Models.Common.JBStoreItem, Assembly-CSharp\",\"ItemCount\":1,\"ItemCost\":\"0.99\",\"Description\":\"Sample Meat.\",\"ItemType\":3,\"ItemAttributes\":{\"$type\":\"System.Collections.Generic.List`1[[FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp]], mscorlib\",\"$values\":[{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":20,\"AttributeType\":3},{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":10,\"AttributeType\":5}]},\"ID\":\"meat\",\"Name\":\"Meat\"},\"meatb1\":{\"$type\":\"FENRIREL.JB.Models.Common.JBStoreItem, Assembly-CSharp\",\"ItemCount\":4,\"ItemCost\":\"2.99\",\"Description\":\"Sample Meat.\",\"ItemType\":3,\"ItemAttributes\":{\"$type\":\"System.Collections.Generic.List`1[[FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp]], mscorlib\",\"$values\":[{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":20,\"AttributeType\":3},{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":10,\"AttributeType\":5}]},\"ID\":\"meatb1\",\"Name\":\"Meat B1\"},\"meatb2\":{\"$type\":\"FENRIREL.JB.Models.Common.JBStoreItem, Assembly-CSharp\",\"ItemCount\":8,\"ItemCost\":\"4.99\",\"Description\":\"Sample Meat.\",\"ItemType\":3,\"ItemAttributes\":{\"$type\":\"System.Collections.Generic.List`1[[FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp]], mscorlib\",\"$values\":[{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":20,\"AttributeType\":3},{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":10,\"AttributeType\":5}]},\"ID\":\"meatb2\",\"Name\":\"Meat B2\"}},\"Characters\":{\"$type\":\"System.Collections.Generic.Dictionary`2[[System.String, mscorlib],[FENRIREL.JB.Models.Common.JBCharacter, Assembly-CSharp]], mscorlib\",\"character1\":{\"$type\":\"FENRIREL.JB.Models.Common.JBCharacter, Assembly-CSharp\",\"Description\":\"This is a default character\",\"CharacterPrice\":500,\"IsSelected\":true,\"CharacterAttributes\":{\"$type\":\"System.Collections.Generic.List`1[[FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp]], mscorlib\",\"$values\":[{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":100.0,\"AttributeType\":4},{\"$type\":\"FENRIREL.JB.Models.Misc.JBAttribute, Assembly-CSharp\",\"AttributeValue\":100.0,\"AttributeType\":6}]},\"ID\":\"character1\",\"Name\":\"Default Character\"}}}");
                var state = JBUtil.ToObject<JBStore>(jsonString ,TypeNameHandling.None);
                return state;
            }
            
            return null;
        }

        /// <summary>
        /// Loads the character list from characterstate, then from characterDataFile, then from an
        /// empty string. It returns null when usePlayerPrefs is off.
        /// </summary>
        public CharacterItem[] CharacterJsonToData()
        {
            if (usePlayerPrefs)
            {
                var jsonString = PlayerPrefs.GetString("characterstate", characterDataFile != null ? characterDataFile.text : string.Empty);
                var characters = JBUtil.ToObject<CharacterItem[]>(jsonString , TypeNameHandling.None);
                return characters;
            }
            return null;
        }

        /// <summary>
        /// Follows the same pattern for stages: the worldstate key first, then stageDataFile, then
        /// an empty string.
        /// </summary>
        public StageItem[] StageJsonToData()
        {
            if (usePlayerPrefs)
            {
                var jsonString = PlayerPrefs.GetString("worldstate", stageDataFile != null ? stageDataFile.text : string.Empty);
                var stages = JBUtil.ToObject<StageItem[]>(jsonString, TypeNameHandling.None);
                return stages;
            }
            return null;
        }

        /// <summary>
        /// Reads achievementkey first, then achievementsDataFile, then an empty string. It returns
        /// null when usePlayerPrefs is off.
        /// </summary>
        public JBAchievement[] AchievementsToData()
        {
            if (usePlayerPrefs)
            {
                var jsonString = PlayerPrefs.GetString("achievementkey", achievementsDataFile != null ? achievementsDataFile.text : string.Empty);
                var achievements = JBUtil.ToObject<JBAchievement[]>(jsonString, TypeNameHandling.None);
                return achievements;
            }
            
            return null;
        }

        /// <summary>
        /// Reads missionkey first, then missionsDataFile, then an inline mission list. It returns
        /// null when usePlayerPrefs is off.
        /// </summary>
        public JBMission[] MissionsToData()
        {
            if (usePlayerPrefs)
            {
                // Each default mission has an ID, a name, a description, a TargetProgress, and
                // rewards of 10 XP, 5 coins and 1 gem. Most missions target 1, while
                // mission_find_orb needs 15 and mission_kill_goat needs 2.
                var jsonString = PlayerPrefs.GetString("missionkey", missionsDataFile != null ? missionsDataFile.text : "[{\"ID\":\"mission_complete_walkthrough\",\"Name\":\"Complete Walkthrough\",\"Description\":\"Complete the First Walkthrough\",\"TargetProgress\":1,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_complete_sleep\",\"Name\":\"Speed Sleep\",\"Description\":\"Speed Up Sleep Time By Spending Gems\",\"TargetProgress\":1,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_kill_rabbit\",\"Name\":\"Hunt 1 Rabbit\",\"Description\":\"Hunt Down One Rabbit\",\"TargetProgress\":1,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_eat_rabbit\",\"Name\":\"Eat 1 Rabbit\",\"Description\":\"Eat Down One Rabbit\",\"TargetProgress\":1,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_find_herb\",\"Name\":\"Find Herb\",\"Description\":\"Find the Healing Herbs\",\"TargetProgress\":1,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_eat_herb\",\"Name\":\"Eat Herb\",\"Description\":\"Eat the Healing Herbs\",\"TargetProgress\":1,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_complete_drink\",\"Name\":\"Drink Water\",\"Description\":\"Find & Drink Water\",\"TargetProgress\":1,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_complete_store\",\"Name\":\"Open Store\",\"Description\":\"Open Store Pop Up & Scroll Through It\",\"TargetProgress\":1,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_complete_tiroth\",\"Name\":\"Find Tiroth\",\"Description\":\"Find the Statue of Tiroth\",\"TargetProgress\":1,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_complete_task\",\"Name\":\"Complete Tiroth's Task\",\"Description\":\"Complete the first Task Given By Tiroth\",\"TargetProgress\":1,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_find_gem\",\"Name\":\"Find a Gem\",\"Description\":\"Find a Gem\",\"TargetProgress\":1,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_complete_tirothtwice\",\"Name\":\"Return Back to Tiroth\",\"Description\":\"Complete the first Task Given By Tiroth & Return Back to the Statue\",\"TargetProgress\":1,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_complete_save\",\"Name\":\"Save Game\",\"Description\":\"Save Your Progress\",\"TargetProgress\":1,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_complete_social\",\"Name\":\"Be Social\",\"Description\":\"Connect To Facebook & Share\",\"TargetProgress\":1,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_complete_skip\",\"Name\":\"Skip Mission\",\"Description\":\"Skip a Mission by Spending Orbs\",\"TargetProgress\":1,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_find_orb\",\"Name\":\"Collect Orbs\",\"Description\":\"Collect 15 Orbs\",\"TargetProgress\":15,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_find_hiddentreasure\",\"Name\":\"Find Hidden Treasure \",\"Description\":\"Find the Hidden Treasure Box\",\"TargetProgress\":1,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_eat_hiddentreasure\",\"Name\":\"Consume Treasure\",\"Description\":\"Consume the Meat from Hidden Treasure\",\"TargetProgress\":1,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_find_key\",\"Name\":\"Find The Key\",\"Description\":\"Find One of the 5 Pieces of Key to Unlock Next Level\",\"TargetProgress\":1,\"XP\":10,\"Coins\":5,\"Gems\":1},{\"ID\":\"mission_kill_goat\",\"Name\":\"Hunt 2 Goats\",\"Description\":\"Find & Hunt Two Goats\",\"TargetProgress\":2,\"XP\":10,\"Coins\":5,\"Gems\":1}]");
                var achievements = JBUtil.ToObject<JBMission[]>(jsonString, TypeNameHandling.None);
                return achievements;
            }
            
            return null;
        }

        /// <summary>
        /// Ignores PlayerPrefs and the TextAssets, so the level table always comes from the inline
        /// list below. It still returns null when usePlayerPrefs is off.
        /// </summary>
        public JBLevelItem[] LevelsToData()
        {
            if (usePlayerPrefs)
            {
                // In array order, CoinCount rises from 100 to 1500 and GemCount from 1 to 10.
                // ItemUnlocked is empty except for a few entries; for example, the third entry,
                // with CoinCount 200, unlocks Hog.
                var jsonString = "[{\"CoinCount\":100,\"GemCount\":1,\"HerbCount\":1,\"ItemUnlocked\":\"\"},{\"CoinCount\":150,\"GemCount\":1,\"HerbCount\":0,\"ItemUnlocked\":\"\"},{\"CoinCount\":200,\"GemCount\":1,\"HerbCount\":1,\"ItemUnlocked\":\"Hog\"},{\"CoinCount\":250,\"GemCount\":1,\"HerbCount\":0,\"ItemUnlocked\":\"\"},{\"CoinCount\":300,\"GemCount\":1,\"HerbCount\":0,\"ItemUnlocked\":\"\"},{\"CoinCount\":350,\"GemCount\":1,\"HerbCount\":1,\"ItemUnlocked\":\"Deer\"},{\"CoinCount\":400,\"GemCount\":2,\"HerbCount\":0,\"ItemUnlocked\":\"\"},{\"CoinCount\":450,\"GemCount\":2,\"HerbCount\":0,\"ItemUnlocked\":\"\"},{\"CoinCount\":500,\"GemCount\":2,\"HerbCount\":1,\"ItemUnlocked\":\"Zebra\"},{\"CoinCount\":550,\"GemCount\":2,\"HerbCount\":0,\"ItemUnlocked\":\"\"},{\"CoinCount\":600,\"GemCount\":2,\"HerbCount\":0,\"ItemUnlocked\":\"\"},{\"CoinCount\":650,\"GemCount\":3,\"HerbCount\":1,\"ItemUnlocked\":\"Buffalo\"},{\"CoinCount\":700,\"GemCount\":3,\"HerbCount\":0,\"ItemUnlocked\":\"\"},{\"CoinCount\":750,\"GemCount\":3,\"HerbCount\":1,\"ItemUnlocked\":\"\"},{\"CoinCount\":800,\"GemCount\":5,\"HerbCount\":0,\"ItemUnlocked\":\"\"},{\"CoinCount\":850,\"GemCount\":5,\"HerbCount\":0,\"ItemUnlocked\":\"\"},{\"CoinCount\":900,\"GemCount\":5,\"HerbCount\":1,\"ItemUnlocked\":\"\"},{\"CoinCount\":1000,\"GemCount\":5,\"HerbCount\":0,\"ItemUnlocked\":\"\"},{\"CoinCount\":1500,\"GemCount\":10,\"HerbCount\":0,\"ItemUnlocked\":\"\"}]";
                // The literal is parsed again on every call.
                var levels = JBUtil.ToObject<JBLevelItem[]>(jsonString, TypeNameHandling.None);
                return levels;
            }
            
            return null;
        }
        
        /// <summary>
        /// Not gated by usePlayerPrefs. It loads a TextAsset resource whose path is built by
        /// GetString from path, the current language string from LanguageManager, and "_", then
        /// returns the asset's text.
        /// </summary>
        public string LoadFile(string path)
        {
            var textAsset = JBResourceHelper.LoadResource<TextAsset>(path.GetString(Singleton<LanguageManager>.Instance.CurrentLanguageString, "_"));
            if (textAsset != null)
            {
                return textAsset.text;
            }
            // A missing resource yields an empty string rather than null, so callers cannot tell a
            // missing file from an empty one.
            return string.Empty;
        }
    }

    
}
