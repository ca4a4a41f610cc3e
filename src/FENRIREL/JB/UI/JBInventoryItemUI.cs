/*
 * Displays one inventory entry as a row and consumes one unit of it when the player uses it.
 * PopulateItem must run first: it stores the item, fills the name, count and sprite, and keeps a
 * callback from the list. UseItem refuses energy items while energy is full, and herbs while
 * energy and health are both full. Otherwise it asks the player manager to remove one unit and
 * then applies stat gains based on the player's level. When the count reaches zero, the row
 * destroys itself and calls the stored callback so the list can react.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Managers;
using FENRIREL.JB.Models.Common;
using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.UI
{
    public class JBInventoryItemUI : MonoBehaviour
    {
        #region PRIVATE_VARIABLES
        [SerializeField]
        Text itemName;
        [SerializeField]
        Text itemCount;
        [SerializeField]
        Image itemSprite;

        /// <summary>
        /// Shared between PopulateItem and UseItem. UseItem reads it directly, so PopulateItem must
        /// run before any use.
        /// </summary>
        JBInventoryItem item;
        /// <summary>
        /// Stays null unless PopulateItem receives a callback. UseItem skips it when it is null.
        /// </summary>
        System.Action destroyCallBack=null;

        #endregion PRIVATE_VARIABLES

        #region PUBLIC_METHODS
        /// <summary>
        /// Populates the item.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <param name="callback">Callback.</param>
        public void PopulateItem(JBInventoryItem item, Action callback)
        {
            this.item = item;

            itemName.text = JBUtil.GetLocalizedName(item);
            // Appending string.Empty turns the numeric count into label text, e.g. 3 becomes "3".
            itemCount.text = item.ItemCount+string.Empty;

            // The sprite is looked up by item ID under the same "Images/Store" path that store
            // rows use.
            JBUtil.LoadAndAsignSprite(itemSprite, "Images/Store", item.ID);

            this.destroyCallBack = callback;
        }

        /// <summary>
        /// Uses the item.
        /// </summary>
        public void UseItem()
        {
            // The herb check sits inside the full-energy branch. A herb is therefore refused only
            // when energy and health are both full. With energy below full, every item type goes
            // on to removal.
            if (JBPlayerManager.Instance.IsEnergyFull())
            {
                if (item.ItemType == JBItemType.ENERGY)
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
            }

            // Only when this returns true does the row apply the stat gain and show the lowered
            // count; on false the count label is refreshed from the item instead.
            if (JBPlayerManager.Instance.RemoveItemFromInventory(item.ID, item))
            {
                itemCount.text = item.ItemCount+string.Empty;
                if (item.ItemType == JBItemType.HERB)
                {
                    // Gain tables are indexed by player level minus one. At level 1 the first
                    // entry is used; at level 3 the third. A herb raises both energy and health.
                    JBPlayerManager.Instance.UpdatePlayerStat(JBAttributeType.ENERGY, JBConfigs.ENERGY_GAIN_FACTOR_HERB[JBPlayerManager.Instance.GetPlayerLevel() - 1], true, false);
                    JBPlayerManager.Instance.UpdatePlayerStat(JBAttributeType.HEALTH, JBConfigs.HEALTH_GAIN_FACTOR_HERB[JBPlayerManager.Instance.GetPlayerLevel() - 1], true, false);

                }
                else if (item.ItemType == JBItemType.ENERGY)
                {
                    // Energy items use the sleep gain table and raise energy only.
                    JBPlayerManager.Instance.UpdatePlayerStat(JBAttributeType.ENERGY, JBConfigs.ENERGY_GAIN_FACTOR_SLEEP[JBPlayerManager.Instance.GetPlayerLevel() - 1], true,false);
                }

                //If Item Count is 0, Destroy Item UI Gameobject
                if (item.ItemCount == 0)
                {
                    // DestroyImmediate detaches the row at once, so the parent's child count
                    // already excludes it when the callback runs. That lets an empty-list check
                    // see the true remaining count.
                    DestroyImmediate(this.gameObject);
                    if (destroyCallBack != null)
                    {
                        destroyCallBack();
                    }
                }
            }
            else
            {
                // Logs the label's old value before overwriting it with the item's current count.
                MyDebug.Log("Item Updated or not removed: " + item.ID+" from "+itemCount.text+" to "+item.ItemCount);
                itemCount.text = item.ItemCount+string.Empty;
            }
        }

        #endregion PUBLIC_METHODS

    }
}
