using System.Collections.Generic;
using UnityEngine;
using FENRIREL.JB.Models.Misc;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.Models.Common
{
    /// <summary>
    /// Class to represent a store item as an object 
    /// </summary>
    public class JBStoreItem : JBItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JBStoreItem"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="itemAttributes">The item attributes.</param>
        /// <param name="itemType">Type of the item.</param>
        /// <param name="description">Optional Description of the item.</param>
        /// <param name="itemCost">The item cost.</param>
        /// <param name="itemCostString">The item cost string.</param>
        /// <param name="itemCount">The item count.</param>
        public JBStoreItem(string id, string name, List<JBAttribute> itemAttributes, JBItemType itemType, string description, float itemCost, string itemCostString, int itemCount)
            : base(id, name, itemAttributes, description, itemType)
        {
            // ItemCost is a float because localised store prices can be fractional, while
            // ItemCount is an integer quantity.
            this.ItemCost = itemCost;
            this.ItemCostString = itemCostString;
            this.ItemCount = itemCount;
        }

        /// <summary>
        /// Gets the string for virtual cost.
        /// </summary>
        /// <value>
        /// The item cost string.
        /// </value>
        public string ItemCostString { get; private set; }

        /// <summary>
        /// Gets the purchase cost of the item.
        /// </summary>
        /// <value>
        /// The item cost.
        /// </value>
        public float ItemCost { get; private set; }

        /// <summary>
        /// Gets the item count.
        /// </summary>
        /// <value>
        /// The item count.
        /// </value>
        public int ItemCount { get; private set; }

        /// <summary>
        /// Updates the name, description, cost and string for virtual cost of the item.
        /// </summary>
        /// <param name="itemName">Name of the item.</param>
        /// <param name="itemCostString">The item cost string.</param>
        /// <param name="itemCost">The item cost.</param>
        /// <param name="description">The description.</param>
        public void Update(string itemName, string itemCostString, float itemCost, string description)
        {
            // This calls the inherited protected Update to change the name and description, then
            // overwrites both cost fields.
            this.Update(itemName, description);
            this.ItemCost = itemCost;
            this.ItemCostString = itemCostString;
        }
    }
}
