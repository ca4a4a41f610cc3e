/*
 * Keeps a player's inventory items and characters in dictionaries keyed by string, created empty
 * when null is passed. Adding an existing item key merges its count into the stored item instead
 * of replacing it, removal either decrements a count or drops the whole entry, and character adds
 * ignore keys already present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FENRIREL.JB.Models.Common;
using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.Models.Player
{
    public class JBPlayerInventory
    {
        private Dictionary<string, JBInventoryItem> inventoryItems;

        private Dictionary<string, JBCharacter> characters;

        public JBPlayerInventory(Dictionary<string, JBInventoryItem> inventoryItems, Dictionary<string, JBCharacter> characters)
        {
            this.inventoryItems = inventoryItems;
            this.characters = characters;

            if(this.inventoryItems == null)
            {
                this.inventoryItems = new Dictionary<string, JBInventoryItem>();
            }

            if(this.characters == null)
            {
                this.characters = new Dictionary<string, JBCharacter>();
            }
        }

        /// <summary>
        /// Returns the live dictionary, so changes made through it bypass the merge and removal
        /// rules below.
        /// </summary>
        public Dictionary<string, JBInventoryItem> InventoryItems
        {
            get
            {
                return inventoryItems;
            }
        }

        public Dictionary<string, JBCharacter> Characters
        {
            get
            {
                return characters;
            }
        }

        public void AddItemToInventory(string key, JBInventoryItem item)
        {
            if(inventoryItems.ContainsKey(key))
            {
                MyDebug.Log("Already contains item: " + key);
                // The stored item keeps its identity; only the incoming item's count is added to
                // it, e.g. 2 stored plus 3 incoming gives 5.
                UpdateItemInInventory(key, item);
            }
            else
            {
                inventoryItems.Add(key, item);
            }
        }

        public bool RemoveItemFromInventory(string key, bool decreaseCount, int count)
        {
            if (decreaseCount)
            {
                // The key must exist here or the indexer throws. With 3 held, removing 3 empties
                // and deletes the entry, while removing 4 returns false and changes nothing.
                if(inventoryItems[key].ItemCount >= count)
                {
                    inventoryItems[key].UpdateItemCount(-1 * count);
                    if (inventoryItems[key].ItemCount == 0)
                    {
                        inventoryItems.Remove(key);
                    }
                    return true;
                }

                return false;
            }

            // Drops the whole entry whatever its count, returning false when the key is absent.
            return inventoryItems.Remove(key);
        }

        public JBInventoryItem[] FetchInventoryItems(JBItemType itemType)
        {
            return inventoryItems.Values.Where(a => a.ItemType.Equals(itemType)).ToArray();
        }

        public void AddCharacterToInventory(string key, JBCharacter character)
        {
            // A duplicate key keeps the first character and ignores the new one.
            if(!characters.ContainsKey(key))
            {
                characters.Add(key, character);
            }
        }

        private void UpdateItemInInventory(string key, JBInventoryItem item)
        {
            inventoryItems[key].UpdateItemCount(item.ItemCount);
        }
    }
}
