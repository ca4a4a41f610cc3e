using System;
using UnityEngine;
using UnityEngine.Purchasing;
using FENRIREL.JB.Events;
using FENRIREL.JB.Models.Common;
using FENRIREL.JB.Models.Game;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;
using FENRIREL.JB.Utils.Helper;

namespace FENRIREL.JB.Managers
{
    /// <summary>
    /// Store Manager class to manage store of the game
    /// </summary>
    public class JBStoreManager : Singleton<JBStoreManager>
    {
        /// <summary>
        /// The store state
        /// </summary>
        JBStore storeState;

        /// <summary>
        /// When true, FetchStoreItem replaces item text and prices with store-provided localised
        /// metadata.
        /// </summary>
        [SerializeField]
        private bool localiseStore;

        /// <summary>
        /// The helper reference to Data
        /// </summary>
        private JBDataHelper dataHelper;

        /// <summary>
        /// Called when the MonoBehaviour starts
        /// </summary>
        private void Start()
        {
            LoadStoreState();
        }

        /// <summary>
        /// Called when MonoBehaviour will be destroyed.
        /// </summary>
        private void OnDestroy()
        {
        }

        /// <summary>
        /// Loads the store state.
        /// </summary>
        private void LoadStoreState()
        {
            dataHelper = FindObjectOfType<JBDataHelper>();

            if (dataHelper != null)
            {
                storeState = dataHelper.StoreJsonToData();

                if (storeState == null)
                {
                    MyDebug.Log("Unable to fetch store state");
                }
            }
        }

        /// <summary>
        /// Buys the item.
        /// </summary>
        /// <param name="productID">The product identifier.</param>
        /// <param name="price">The price.</param>
        /// <param name="itemType">Type of the item.</param>
        /// <param name="BuyItemResult">The buy item result.</param>
        public void BuyItem(string productID, int price, JBItemType itemType, Action<string, bool, ProductType> BuyItemResult)
        {
            //gem purchase
            if (itemType == JBItemType.GEM)
            {
                // Gem packs are bought with real money through IAP, and the result callback comes
                // from the IAP manager.
                JBIAPManager.Instance.BuyItem(productID, BuyItemResult);
            }
            //coin purchase
            else
            {
                bool canPurchase = false;

                //gem check if coin item and has gems
                if (itemType == JBItemType.COIN && JBPlayerManager.Instance.CanPurchaseViaGems(price))
                {
                    // Coin packs are paid for in gems, and every other virtual item is paid for in
                    // coins.
                    JBPlayerManager.Instance.UpdateWalletGems(price, false);
                    canPurchase = true;
                }
                //coins check if item is not coin and has enough coins
                else if (itemType != JBItemType.COIN && JBPlayerManager.Instance.CanPurchaseViaCoins(price))
                {
                    JBPlayerManager.Instance.UpdateWalletCoins(price, false);
                    canPurchase = true;
                }

                if (BuyItemResult != null)
                {
                    // The callback always fires for virtual purchases with canPurchase reporting
                    // success, and nothing is deducted on failure.
                    BuyItemResult(productID, canPurchase, ProductType.Consumable);
                }
            }
        }

        /// <summary>
        /// Stores the item purchased.
        /// </summary>
        /// <param name="item">The item.</param>
        public void StoreItemPurchased(JBStoreItem item)
        {
            MyDebug.Log("Item Purchased: " + item.ToJson(Newtonsoft.Json.Formatting.None, Newtonsoft.Json.TypeNameHandling.None));

            switch (item.ItemType)
            {
                case JBItemType.COIN:
                    JBPlayerManager.Instance.UpdateWalletCoins(item.ItemCount, true);
                    break;

                case JBItemType.GEM:
                    JBPlayerManager.Instance.UpdateWalletGems(item.ItemCount, true);
                    break;

                case JBItemType.HERB:
                    // Each herb or energy unit restores 20 points. For example, 3 herbs add 60
                    // health.
                    JBPlayerManager.Instance.UpdatePlayerStat(JBAttributeType.HEALTH, item.ItemCount * 20, true);
                    break;

                case JBItemType.ENERGY:
                    JBInventoryItem purchasedItem = new JBInventoryItem(item.ID, item.Name, item.ItemAttributes, item.Description, item.ItemType, item.ItemCount);
                    JBPlayerManager.Instance.UpdatePlayerStat(JBAttributeType.ENERGY, item.ItemCount * 20, true);
                    break;
            }
        }

        /// <summary>
        /// Removes the item from store.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="addStats">if set to <c>true</c> to add the stats.</param>
        public void RemoveItemFromStore(JBStoreItem item, bool addStats)
        {

        }

        /// <summary>
        /// Updates the store.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="addStats">if set to <c>true</c> to add the stats.</param>
        public void UpdateStore(JBStoreItem item, bool addStats)
        {
        }

        /// <summary>
        /// Fetches the store item.
        /// </summary>
        /// <param name="itemType">Type of the item.</param>
        /// <returns></returns>
        public JBStoreItem[] FetchStoreItem(JBItemType itemType)
        {
            // storeState is null if loading failed, so this call depends on a successful load.
            JBStoreItem[] fetchedStoreItems = storeState.FetchStoreItems(itemType);

            if (localiseStore)
            {
                for (int i = 0; i < fetchedStoreItems.Length; i++)
                {
                    // Items with no IAP metadata keep their file-defined values.
                    ProductMetadata localisedData = JBIAPManager.Instance.GetLocalisedData(fetchedStoreItems[i].ID.GetProductID());

                    if (localisedData != null)
                    {
                        // This changes the store item itself, so the localised values persist on
                        // later fetches.
                        fetchedStoreItems[i].Update(localisedData.localizedTitle, localisedData.localizedPriceString, (float) localisedData.localizedPrice, localisedData.localizedDescription);
                    }
                }  
            }

            return fetchedStoreItems;
        }
    }
}
