using System.Collections.Generic;
using FENRIREL.JB.Models.Misc;
using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.Models.Common
{
    /// <summary>
    /// Class to represent an Inventory item as an object 
    /// </summary>
    public class JBInventoryItem : JBItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JBInventoryItem"/> class.
        /// </summary>
        /// <param name="id">The identifier of the item.</param>
        /// <param name="name">The name of the item</param>
        /// <param name="itemAttributes">The item attributes of the item.</param>
        /// <param name="description">The description of the item.</param>
        /// <param name="itemType">Type of the item</param>
        /// <param name="itemCount">The item count.</param>
        public JBInventoryItem(string id, string name, List<JBAttribute> itemAttributes, string description, JBItemType itemType, int itemCount)
            : base(id, name, itemAttributes, description, itemType)
        {
            // The item count is not validated and may be zero or negative.
            this.ItemCount = itemCount;
        }

        /// <summary>
        /// Gets the item count defining the supply of stock that is in store
        /// </summary>
        /// <value>
        /// The item count.
        /// </value>
        public int ItemCount { get; private set; }

        /// <summary>
        /// Updates the item count for the item.
        /// </summary>
        /// <param name="useCount">The useCount.</param>
        public void UpdateItemCount(int useCount)
        {
            // The argument is added, so callers pass a negative value to consume items. For
            // example, a count of 5 updated with -2 becomes 3.
            this.ItemCount += useCount;
        }
    }
}
