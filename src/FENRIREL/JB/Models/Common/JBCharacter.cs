using System.Collections.Generic;
using FENRIREL.JB.Models.Base;
using FENRIREL.JB.Models.Misc;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.Models.Common
{
    /// <summary>
    /// Class to represent a character as an object 
    /// </summary>
    public class JBCharacter : JBObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JBCharacter"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="characterAttributes">The attributes of the character inorder to decide which items are allowed to use</param>
        /// <param name="description">The description of the object</param>
        public JBCharacter(string id, string name, List<JBAttribute> characterAttributes, string description, int characterPrice, bool isSelected)
            : base(id, name, description)
        {
            this.CharacterPrice = characterPrice;
            this.IsSelected = isSelected;

            this.CharacterAttributes = characterAttributes;
            // A null attribute list becomes an empty one, so readers never need a null check.
            if (CharacterAttributes == null)
            {
                CharacterAttributes = new List<JBAttribute>();
            }
        }

        /// <summary>
        /// The price of the character
        /// </summary>
        public int CharacterPrice { get; private set; }

        /// <summary>
        /// The character state
        /// </summary>
        public bool IsSelected { get; private set; }

        /// <summary>
        /// Gets the character attributes.
        /// </summary>
        /// <value>
        /// The character attributes.
        /// </value>
        public List<JBAttribute> CharacterAttributes { get; private set; }
    }
}
