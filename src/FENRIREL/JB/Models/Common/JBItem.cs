using System.Collections.Generic;
using FENRIREL.JB.Models.Base;
using FENRIREL.JB.Models.Misc;
using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.Models.Common
{
    /// <summary>
    /// Class to represent a store item as an object 
    /// </summary>
    public class JBItem : JBObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JBItem"/> class.
        /// </summary>
        /// <param name="id">The identifier of the item.</param>
        /// <param name="name">The name of the item</param>
        /// <param name="description">The description of the item.</param>
        /// <param name="itemAttributes">The item attributes of the item.</param>
		/// <param name="itemType">The type of the store item.</param>
        public JBItem(string id, string name, List<JBAttribute> itemAttributes, string description, JBItemType itemType)
            : base(id, name, description)
        {
            this.ItemAttributes = itemAttributes;
            this.ItemType = itemType;

            // A null attribute list is normalised to empty, so ItemAttributes is never null.
            if (ItemAttributes == null)
            {
                ItemAttributes = new List<JBAttribute>();
            }
        }

        /// <summary>
        /// Gets the type of the item.
        /// </summary>
        /// <value>
        /// The type of the item.
        /// </value>
        public JBItemType ItemType { get; private set; }

        /// <summary>
        /// Gets the item attributes.
        /// </summary>
        /// <value>
        /// The item attributes.
        /// </value>
        public List<JBAttribute> ItemAttributes { get; private set; }

        /// <summary>
        /// Updates the Item Name and the Item Description.
        /// </summary>
        /// <param name="itemName">Name of the item.</param>
        /// <param name="description">The description.</param>
        protected void Update(string itemName, string description)
        {
            // This only forwards to JBObject, so it keeps name and description editing protected
            // for subclasses.
            base.Update(itemName, description);
        }
    }
}
