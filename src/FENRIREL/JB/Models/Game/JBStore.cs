/*
 * Holds the store's catalogue and returns the items of a requested type. Null arguments become
 * empty collections, so lookups never see a null container.
 */
using System.Collections.Generic;
using System.Linq;
using FENRIREL.JB.Models.Common;
using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.Models.Game
{
    public class JBStore
    {
        private JBStoreItem[] StoreItems;

        private Dictionary<string, JBCharacter> Characters;


        public JBStore(JBStoreItem[] storeItems, Dictionary<string, JBCharacter> characters)
        {
            this.StoreItems = storeItems;
            this.Characters = characters;

            if(this.StoreItems == null)
            {
                this.StoreItems = new JBStoreItem[0];
            }

            if(this.Characters == null)
            {
                this.Characters = new Dictionary<string, JBCharacter>();
            }
        }

        public JBStoreItem[] FetchStoreItems(JBItemType itemType)
        {
            // Builds a new array on each call; a type with no matching items gives an empty array.
            return StoreItems.Where(a => a.ItemType.Equals(itemType)).ToArray();
        }
    }
}
