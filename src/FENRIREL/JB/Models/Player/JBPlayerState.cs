/*
 * Bundles a player's wallet, inventory and stats and keeps the stats in step with the inventory.
 * Item adds and successful removals are forwarded to the stats object, and CalculateStats rebuilds
 * the base stat values from the wallet, the level tables and the current stats.
 */
using System.Collections.Generic;
using FENRIREL.JB.Models.Common;
using FENRIREL.JB.Models.Misc;
using FENRIREL.JB.Models.Wallet;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.Models.Player
{
    public class JBPlayerState
    {
        public JBPlayerState(JBWallet wallet, JBPlayerInventory inventory, JBPlayerStats playerStats)
        {
            this.Wallet = wallet;
            this.Inventory = inventory;
            this.PlayerStats = playerStats;
        }

        public JBWallet Wallet { get; private set; }

        public JBPlayerInventory Inventory { get; private set;}

        public JBPlayerStats PlayerStats { get; private set;}

        public void CalculateStats()
        {
            // Each attribute in the list overwrites or creates the matching stat entry, since
            // CalculateJBStats passes resetPrevious as true.
            PlayerStats.CalculateJBStats(GetPlayerAttributes());
        }

        public void AddItemToInventory(string key, JBInventoryItem item, bool addStats)
        {
            this.Inventory.AddItemToInventory(key, item);
            // Stats change only when addStats is true; each item attribute is then added and
            // clamped to its MAX_ counterpart.
            this.PlayerStats.UpdatePlayerStat(item, addStats);
        }

        public bool RemoveItemFromInventory(string key, JBInventoryItem item, bool addStats, bool decreaseCount, int count)
        {
            if (this.Inventory.RemoveItemFromInventory(key, decreaseCount, count))
            {
                // Runs only after a successful removal and goes through the same path as
                // AddItemToInventory, so with addStats true the item's values are added to the
                // stats.
                this.PlayerStats.UpdatePlayerStat(item, addStats);
                return true;
            }

            return false;
        }

        public JBInventoryItem[] FetchInventoryItems(JBItemType itemType)
        {
            return this.Inventory.FetchInventoryItems(itemType);
        }

        private List<JBAttribute> GetPlayerAttributes()
        {
            // Level tables are indexed by Level - 1, so level 1 reads entry 0, and Level must lie
            // between 1 and each table's length or the index throws.
            return new List<JBAttribute>
                {
                     new JBAttribute(JBAttributeType.COIN, this.Wallet.Coins),
                    new JBAttribute(JBAttributeType.GEM, this.Wallet.Gems),
                    new JBAttribute(JBAttributeType.MAX_ENERGY, JBConfigs.PLAYER_MAX_ENERGY[PlayerStats.Level - 1]),
                    new JBAttribute(JBAttributeType.MAX_HEALTH, JBConfigs.PLAYER_MAX_HEALTH[PlayerStats.Level - 1]),
                    new JBAttribute(JBAttributeType.MAX_XP, JBConfigs.LEVEL_THRESHOLDS[PlayerStats.Level - 1]),
                    new JBAttribute(JBAttributeType.XP, PlayerStats.XP),
                    new JBAttribute(JBAttributeType.LEVEL, PlayerStats.Level),
                    new JBAttribute(JBAttributeType.ENERGY, PlayerStats.Energy),
                    new JBAttribute(JBAttributeType.HEALTH, PlayerStats.Health),
                };
        }
    }
}
