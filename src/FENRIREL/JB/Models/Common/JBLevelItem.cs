using FENRIREL.JB.Models.Misc;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.Models.Common
{
    /// <summary>
    /// A Reward Item that would be rewarded at the time of leveling up
    /// </summary> 
    public class JBLevelItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JBLevelItem"/> class.
        /// </summary>
        /// <param name="coinCount">The coin count.</param>
        /// <param name="gemCount">The gem count.</param>
        /// <param name="herbCount">The herb count.</param>
        /// <param name="itemUnlocked">The item unlocked.</param>
        public JBLevelItem(int coinCount, int gemCount, int herbCount, string itemUnlocked)
        {
            // Counts are stored as given and are not range-checked.
            this.CoinCount = coinCount;
            this.GemCount = gemCount;
            this.HerbCount = herbCount;
            // ItemUnlocked holds a key for the unlocked item and is not resolved here.
            this.ItemUnlocked = itemUnlocked;
        }

        /// <summary>
        /// Gets the coin value.
        /// </summary>
        /// <value>
        /// The coin value.
        /// </value>
        public int CoinCount { get; private set; }

        /// <summary>
        /// Gets the gem count.
        /// </summary>
        /// <value>
        /// The gem count.
        /// </value>
        public int GemCount { get; private set; }

        /// <summary>
        /// Gets the herb count.
        /// </summary>
        /// <value>
        /// The herb count.
        /// </value>
        public int HerbCount { get; private set; }

        /// <summary>
        /// Gets the item unlocked due to level up.
        /// </summary>
        /// <value>
        /// The item unlocked.
        /// </value>
        public string ItemUnlocked { get; private set; }
    }
}
