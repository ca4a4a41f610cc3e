/*
 * Store row for one purchasable item. PopulateItem fills the labels and sprite, and tints the cost
 * red when the player cannot afford it: coin packs are priced in gems, other non-gem items in
 * coins, and gem items get no tint. Non-gem rows subscribe to attribute changes so the tint
 * follows the player's balances. BuyItem checks the stat limits and then sends the purchase to the
 * store manager, with BuyItemResult as the reply handler. A successful non-consumable purchase
 * destroys the row and calls the stored callback.
 */
using UnityEngine;
using UnityEngine.UI;

using FENRIREL.JB.Utils;
using FENRIREL.JB.Events;
using FENRIREL.JB.Managers;
using FENRIREL.JB.Models.Common;
using UnityEngine.Purchasing;

using System;

using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.UI
{
    public class JBStoreItemUI : MonoBehaviour
    {
        #region VARIABLES
        [SerializeField]
        Image itemSprite;
        [SerializeField]
        Text itemName;
        [SerializeField]
        Text itemCount;
        [SerializeField]
        Text itemCost;

        JBStoreItem item;
        /// <summary>
        /// Set in BuyItem and compared against the reply's product ID.
        /// </summary>
        string productID;
        System.Action destroyCallBack=null;
        #endregion VARIABLES

        #region UNITY_CALLBACKS

        private void Start()
        {
            // Start runs after PopulateItem, which the store calls right after instantiating the
            // row, so item is already set here. Gem rows do not subscribe because their cost is
            // never tinted.
            if (item.ItemType != JBItemType.GEM)
                JBEvent.AttributeChanged += new EventHandler<AttributeArgs>(OnAttributeChanged);
        }

        private void OnDestroy()
        {
            // Unsubscribes unconditionally. Removing a handler that was never added leaves the
            // event unchanged, and a new delegate for the same method on the same instance matches
            // the one that was added.
            JBEvent.AttributeChanged -= new EventHandler<AttributeArgs>(OnAttributeChanged);
        }

        #endregion UNITY_CALLBACKS

        #region PUBLIC_METHODS

        /// <summary>
        /// Populates the item UI with item.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <param name="callback">Callback.</param>
        public void PopulateItem(JBStoreItem item, Action callback)
        {
            this.item = item;

            itemName.text = JBUtil.GetLocalizedName(item);
            itemCost.text = item.ItemCostString;
            // Shows the quantity with an x prefix, e.g. a count of 5 becomes "x5".
            itemCount.text = "x"+item.ItemCount+string.Empty;

            //Load and asign sprite
            JBUtil.LoadAndAsignSprite(itemSprite, "Images/Store", item.ID);

            // Coin packs are bought with gems, so their affordability is checked against gems;
            // every other non-gem type is checked against coins.
            if (item.ItemType != JBItemType.GEM)
            {
                if (item.ItemType == JBItemType.COIN)
                {
                    if (!JBPlayerManager.Instance.CanPurchaseViaGems((int)item.ItemCost))
                        this.itemCost.color = Color.red;
                }
                else
                {
                    if (!JBPlayerManager.Instance.CanPurchaseViaCoins((int)item.ItemCost))
                        this.itemCost.color = Color.red;
                }
            }

            this.destroyCallBack = callback;
            
        }

        /// <summary>
        /// Buys the item.
        /// </summary>
        public void BuyItem()
        {
			// Logs the click using the English name, so event labels stay the same whatever the
			// display language is.
			GoogleAnalyticsHelper.Instance.LogEvent ("IAP", "IAP Clicks", JBUtil.GetLocalizedName(item, GameLanguage.English.ToString())+" Clicks", -1);

            productID = JBUtil.GetProductID(item.ID);

            // Unlike the inventory row, each check here stands on its own: herbs are blocked
            // whenever health is full, regardless of energy.
            if (JBPlayerManager.Instance.IsEnergyFull() && item.ItemType == JBItemType.ENERGY)
            {
                string _msg = string.Format(LanguageManager.Instance.GetTextValue("str_47"), LanguageManager.Instance.GetTextValue("str_40"));

                JBPopupManager.Instance.ShowOneButtonPopup("str_46", _msg, true, "str_35");

                return;
            }
            else if (JBPlayerManager.Instance.IsHealthFull() && item.ItemType == JBItemType.HERB)
            {

                string _msg = string.Format(LanguageManager.Instance.GetTextValue("str_47"), LanguageManager.Instance.GetTextValue("str_41"));

                JBPopupManager.Instance.ShowOneButtonPopup("str_46", _msg, true, "str_35");

                return;

            }

            // The cost is cast to int before being passed along with the item type and the reply
            // handler.
            JBStoreManager.Instance.BuyItem(productID, (int)item.ItemCost, item.ItemType, BuyItemResult);
        }

        #endregion PUBLIC_METHODS

        #region PRIVATE_METHODS

        void BuyItemResult(string productid, bool success,ProductType type)
        {
            //As Buy callback will be called irrespective weather success or failed,so handling it here format agiain.
            if (this.productID.Equals(productid))
            {
                if (success)
                {
					GoogleAnalyticsHelper.Instance.LogEvent ("IAP", "IAP Purchases", JBUtil.GetLocalizedName(item, GameLanguage.English.ToString())+" Purchases", -1);
                    //If Success
                    JBStoreManager.Instance.StoreItemPurchased(item);
                    // Marks the item as purchased before deciding what to do with the row.
                    switch (type)
                    {
                        // Only non-consumable rows are removed; consumable and subscription rows
                        // stay in the list. The row is destroyed before the callback runs, so a
                        // child-count check by the list no longer counts it.
                        case ProductType.NonConsumable:
                            DestroyImmediate(this.gameObject);
                            if (this.destroyCallBack != null)
                            {
                                this.destroyCallBack();
                            }
                            break;
                        case ProductType.Consumable:
                            break;
                        case ProductType.Subscription:
                            break;
                        default:
                            break;
                    }

                    int _removead = PlayerPrefs.GetInt("removead", 1);
                    // Every successful purchase shows the same success popup, whatever the product
                    // type.
                    JBPopupManager.Instance.ShowOneButtonPopup("str_503", "str_502", 
                        false, "str_35") ;

                    return;

                }
                else
                {
                    // The failure message is built by inserting the localized item name into the
                    // str_56 template.
                    string _msg = string.Format(LanguageManager.Instance.GetTextValue("str_56"), JBUtil.GetLocalizedName(item));
                    //On Fail
                    JBPopupManager.Instance.ShowOneButtonPopup("str_55", _msg, true, "str_35");

                    MyDebug.LogError("Unable to purchase item: " + JBUtil.GetLocalizedName(item));
                    return;
                }
            }

        }

        void OnAttributeChanged(object sender, AttributeArgs e)
        {
            // Coin changes recolor every row that is not a coin pack; gem changes recolor only
            // coin packs. Either way, the cost turns white when affordable, which undoes an
            // earlier red tint.
            switch (e.AttributeType)
            {
                case JBAttributeType.COIN:
                    if (item.ItemType != JBItemType.COIN)
                    {
                        if (!JBPlayerManager.Instance.CanPurchaseViaCoins((int)item.ItemCost))
                        {
                            this.itemCost.color = Color.red;
                        }
                        else
                        {
                            this.itemCost.color = Color.white;
                        }
                    }

                    break;

                case JBAttributeType.GEM:
                    if (item.ItemType == JBItemType.COIN)
                    {
                        if (!JBPlayerManager.Instance.CanPurchaseViaGems((int)item.ItemCost))
                        {
                            this.itemCost.color = Color.red;
                        }
                        else
                        {
                            this.itemCost.color = Color.white;
                        }
                    }

                    break;
                default:
                    break;
            }

        }
        #endregion PRIVATE_METHODS
    }


}
