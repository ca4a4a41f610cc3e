using System;
using UnityEngine;
using Newtonsoft.Json;
using FENRIREL.JB.Events;
using FENRIREL.JB.Models.Common;
using FENRIREL.JB.Models.Player;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;
using FENRIREL.JB.Utils.Helper;

namespace FENRIREL.JB.Managers
{
    /// <summary>
    /// Class to keep track and update player statistics
    /// Events are fired by the game and the observer stores the current progress
    /// </summary>
    public class JBPlayerManager : Singleton<JBPlayerManager>
    {
        /// <summary>
        /// The player state
        /// </summary>
        JBPlayerState playerState;

        /// <summary>
        /// The helper reference to Data
        /// </summary>
        private JBDataHelper dataHelper;

        /// <summary>
        /// Gets a value indicating whether this instance is instantiated.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is instantiated; otherwise, <c>false</c>.
        /// </value>
        public bool HasState { get { return playerState != null; } }

        /// <summary>
        /// Debug Mode
        /// </summary>
        [SerializeField]
        private bool debugMode;

        /// <summary>
        /// Called when the MonoBehaviour starts
        /// </summary>
        private void Start()
        {
            // The data helper must be found before the load, because LoadPlayerState does nothing
            // when it is null.
            dataHelper = FindObjectOfType<JBDataHelper>();
            // When loading fails, playerState stays null and every stat accessor below would then
            // dereference null.
            LoadPlayerState();

            //Subscribe to event
            JBEvent.AttributeChanged += OnAttributeChanged;
        }

        /// <summary>
        /// Called when MonoBehaviour will be destroyed.
        /// </summary>
        private void OnDestroy()
        {
            // Unsubscribing from the static event keeps it from calling a destroyed manager.
            JBEvent.AttributeChanged -= OnAttributeChanged;
            SavePlayerState();
        }

        /// <summary>
        /// Called when the application is paused
        /// </summary>
        /// <param name="pauseState"></param>
        void OnApplicationPause(bool pauseState)
        {
            if (pauseState)
            {
                // Saving on pause matters because mobile apps can be killed while paused without
                // OnDestroy running.
                SavePlayerState();
            }
        }

        /// <summary>
        /// Loads the player state.
        /// </summary>
        private void LoadPlayerState()
        {
            if (dataHelper != null)
            {
                playerState = dataHelper.PlayerJsonToData();

                if (playerState == null)
                {
                    MyDebug.Log("Unable to fetch player state");
                }
                else
                {
                    // Derived stats are computed once after loading, before any handler reads
                    // them.
                    playerState.CalculateStats();
                }
            }
        }

        /// <summary>
        /// Saves the state
        /// </summary>
        private void SavePlayerState()
        {
            dataHelper.SaveState(playerState);
        }

        /// <summary>
        /// Event called when attribute changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnAttributeChanged(object sender, AttributeArgs args)
        {
            switch (args.AttributeType)
            {
                case JBAttributeType.COIN:
                    playerState.Wallet.UpdateCoins((int)args.AttributeValue);
                    break;

                case JBAttributeType.GEM:
                    playerState.Wallet.UpdateGems((int) args.AttributeValue);
                    break;

                case JBAttributeType.XP:
                    playerState.PlayerStats.UpdateXP((int)args.AttributeValue);
                    // The leaderboard receives the running XP value within the current level,
                    // which is reset on each level-up.
                    JBSocialManager.Instance.ReportScore(playerState.PlayerStats.XP, "LevelLeaderboard01");
                    break;

                case JBAttributeType.LEVEL:
                    playerState.PlayerStats.UpdateLevel((int)args.AttributeValue);
                    // The raw event value is forwarded to GameManager, so that value must be the
                    // level itself rather than a delta.
                    GameManager.Instance.UpdateLevel((int)args.AttributeValue);
                    break;

                case JBAttributeType.ENERGY:
                    playerState.PlayerStats.UpdateEnergy(args.AttributeValue);
                    break;

                case JBAttributeType.HEALTH:
                    playerState.PlayerStats.UpdateHealth(args.AttributeValue);
                    break;
            }
        }

        /// <summary>
        /// Reload values when loaded from editor in playmode
        /// </summary>
        public void ReloadPlayerState()
        {
        }

        #region Observer

        /// <summary>
        /// Gets called when Wallet is updated with Coins
        /// </summary>
        /// <param name="coins"></param>
        public void UpdateWalletCoins(int coins, bool addToWallet, bool reset = false)
        {
            UpdatePlayerStat(JBAttributeType.COIN, coins, addToWallet, reset);
        }

        /// <summary>
        /// Gets called when wallet is updated with Gems
        /// </summary>
        /// <param name="gems"></param>
        public void UpdateWalletGems(int gems, bool addToWallet, bool reset = false)
        {
            UpdatePlayerStat(JBAttributeType.GEM, gems, addToWallet, reset);
        }

        /// <summary>
        /// Gets called when XP is updated
        /// </summary>
        /// <param name="xp"></param>
        public void UpdateXP(float xp)
        {
            float value = GetPlayerStat(JBAttributeType.XP);
            // The new total is written with reset semantics, replacing the previous value.
            UpdatePlayerStat(JBAttributeType.XP, value + xp, false, true);

            //check if next level needs to be updated
            value = GetPlayerStat(JBAttributeType.XP);
            float maxValue = GetPlayerStat(JBAttributeType.MAX_XP);
            // Only one level-up is applied per call. For example, with XP 90, MAX_XP 100 and a
            // gain of 250, the total is 340, the level goes up by 1, and 240 is left over even
            // though it still exceeds MAX_XP.
            if (value >= maxValue)
            {
                //reset previous XP to leftover XP
                UpdatePlayerStat(JBAttributeType.XP, ((int)(value - maxValue)), false, true);

                // The new level is set, so the level analytics event logs the level reached.
                UpdateLevel(GetPlayerLevel() + 1, false, true);
            }
        }

        /// <summary>
        /// Gets called when level is updated
        /// </summary>
        /// <param name="level"></param>
        /// <param name="isAdded"></param>
        /// <param name="reset"></param>
        public void UpdateLevel(int level, bool isAdded, bool reset = false)
        {
            UpdatePlayerStat(JBAttributeType.LEVEL, level, isAdded, reset);
            GoogleAnalyticsHelper.Instance.LogEvent("Level Progression", "Level Stats", "Level " + level + " Completed", -1);
        }

        /// <summary>
        /// Gets called when an item is added to the inventory
        /// </summary>
        /// <param name="key"></param>
        /// <param name="item"></param>
        /// <param name="addStats"></param>
        public void AddItemToInventory(string key, JBInventoryItem item, bool addStats)
        {
            playerState.AddItemToInventory(key, item, addStats);
        }

        /// <summary>
        /// Gets called when an item is removed from the inventory
        /// </summary>
        /// <param name="key"></param>
        /// <param name="item"></param>
        /// <param name="addStats"></param>
        /// <param name="decreaseCount"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public bool RemoveItemFromInventory(string key, JBInventoryItem item, bool addStats = false, bool decreaseCount = true, int count = 1)
        {
            return playerState.RemoveItemFromInventory(key, item, addStats, decreaseCount, count);
        }

        /// <summary>
        /// Fetches the inventory item.
        /// </summary>
        /// <param name="itemType"></param>
        /// <returns></returns>
        public JBInventoryItem[] FetchInventoryItem(JBItemType itemType)
        {
            return playerState.FetchInventoryItems(itemType);
        }

        /// <summary>
        /// Sets an attribute value.
        /// </summary>
        /// <param name="attributeType">Type of the attribute.</param>
        /// <param name="value"></param>
        /// <param name="isAdded"></param>
        /// <param name="resetPrevious"></param>
        public void UpdatePlayerStat(JBAttributeType attributeType, float  value, bool isAdded, bool resetPrevious = false)
        {
            playerState.PlayerStats.UpdatePlayerStat(attributeType, value, isAdded, resetPrevious);
        }

        /// <summary>
        /// Sets an attribute to the value, e.g. energy to its maximum on restart.
        /// </summary>
        public void UpdatePlayerStat(JBAttributeType attributeType, float value)
        {
            UpdatePlayerStat(attributeType, value, false, true);
        }

        /// <summary>
        /// Determines whether [is energy full].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is energy full]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsEnergyFull()
        {
            return GetPlayerStat(JBAttributeType.ENERGY) >= GetPlayerStat(JBAttributeType.MAX_ENERGY);
        }

        /// <summary>
        /// Determines whether [is health full].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is health full]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsHealthFull()
        {
            return GetPlayerStat(JBAttributeType.HEALTH) >= GetPlayerStat(JBAttributeType.MAX_HEALTH);
        }

        /// <summary>
        /// Determines whether this instance has energy.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance has energy; otherwise, <c>false</c>.
        /// </returns>
        public bool HasEnergy()
        {
            return GetPlayerStat(JBAttributeType.ENERGY) > 0;
        }

        /// <summary>
        /// Determines whether this instance has health.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance has health; otherwise, <c>false</c>.
        /// </returns>
        public bool HasHealth()
        {
            return GetPlayerStat(JBAttributeType.HEALTH) > 0;
        }

        /// <summary>
        /// Determines whether this instance [can purchase via coins] the specified coins.
        /// </summary>
        /// <param name="coins">The coins.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can purchase via coins] the specified coins; otherwise, <c>false</c>.
        /// </returns>
        public bool CanPurchaseViaCoins(int coins)
        {
            return GetPlayerStat(JBAttributeType.COIN) >= coins;
        }

        /// <summary>
        /// Determines whether this instance [can purchase via gems] the specified gems.
        /// </summary>
        /// <param name="gems">The gems.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can purchase via gems] the specified gems; otherwise, <c>false</c>.
        /// </returns>
        public bool CanPurchaseViaGems(int gems)
        {
            return GetPlayerStat(JBAttributeType.GEM) >= gems;
        }

        /// <summary>
        /// Gets the player level.
        /// </summary>
        /// <returns></returns>
        public int GetPlayerLevel()
        {
            return (int) GetPlayerStat(JBAttributeType.LEVEL);
        }

        /// <summary>
        /// Gets the player damage.
        /// </summary>
        /// <returns></returns>
        public float GetPlayerDamage()
        {
            // PLAYER_ATTACK is indexed from level 1, so the level must be between 1 and the
            // table's length.
            return JBConfigs.PLAYER_ATTACK[GetPlayerLevel()-1];
        }

        #endregion

        /// <summary>
        /// Gets the player stat.
        /// </summary>
        /// <param name="attribute">The attribute.</param>
        /// <returns></returns>
        public float GetPlayerStat(JBAttributeType attribute)
        {
            return playerState.PlayerStats.GetPlayerStat(attribute);
        }

        /// <summary>
        /// Gets the player's energy percentage between filled energy over total energy
        /// </summary>
        /// <returns></returns>
        public float GetEnergyPercentage()
        {
            // This divides by MAX_ENERGY. For example, 30 out of 120 gives 25.
            return (GetPlayerStat(JBAttributeType.ENERGY)/ GetPlayerStat(JBAttributeType.MAX_ENERGY)) * 100;
        }

        /// <summary>
        /// Decreases the energy when player is attacked.
        /// </summary>
        /// <param name="value">The value.</param>
        public void DecreaseEnergy(float value, float woundedFactor = 1)
        {
            // Debug mode makes the player take no energy loss.
            if (debugMode)
            {
                return;
            }

            // Energy is deducted only while it is above zero. Health has no such guard.
            if (HasEnergy())
            {
                UpdatePlayerStat(JBAttributeType.ENERGY, value, false);
            }
        }

        /// <summary>
        /// Decreases the health.
        /// </summary>
        /// <param name="value">The value.</param>
        public void DecreaseHealth(float value, float woundedFactor = 1)
        {
            if (debugMode)
            {
                return;
            }

            UpdatePlayerStat(JBAttributeType.HEALTH, value, false);
        }

        /// <summary>
        /// Determines whether this instance is dead.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance is dead; otherwise, <c>false</c>.
        /// </returns>
        public bool IsDead()
        {
            // The player counts as alive while either energy or health is above zero.
            if (HasEnergy() || HasHealth())
            {
                return false;
            }

            return true;
        }
    }
}
