using System.Collections.Generic;
using FENRIREL.JB.Models.Misc;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.Models.Common
{
    /// <summary>
    /// A Reward Item that would be rewarded at the time of completion of a mission
    /// </summary> 
    public class JBRewardItem : JBItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JBRewardItem"/> class.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="name">The name.</param>
        /// <param name="itemAttributes">The item attributes.</param>
        /// <param name="description">The description.</param>
        /// <param name="itemType">Type of the item.</param>
        /// <param name="itemCount">The item count.</param>
        /// <param name="rewardMessage">The reward message.</param>
        public JBRewardItem(string id, string name, List<JBAttribute> itemAttributes, string description, JBItemType itemType, int itemCount, string rewardMessage)
            : base(id, name, itemAttributes, description, itemType)
        {
            // Reward count and message are fixed at construction because both setters are private.
            this.RewardMessage = rewardMessage;
            this.ItemCount = itemCount;
        }

        /// <summary>
        /// Gets the reward message.
        /// </summary>
        /// <value>
        /// The reward message.
        /// </value>
        public string RewardMessage { get; private set; }

        /// <summary>
        /// Gets the item count.
        /// </summary>
        /// <value>
        /// The item count.
        /// </value>
        public int ItemCount { get; private set; }
    }
}
