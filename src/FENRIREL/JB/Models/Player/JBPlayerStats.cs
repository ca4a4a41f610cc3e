using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using FENRIREL.JB.Events;
using FENRIREL.JB.Models.Common;
using FENRIREL.JB.Models.Misc;
using FENRIREL.JB.Utils;
using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.Models.Player
{
    /// <summary>
    /// Holds base stats plus an attribute map that includes item bonuses. Current values like
    /// HEALTH are capped by their matching MAX_ value.
    /// </summary>
    public class JBPlayerStats
    {
        /// <summary>
        ///  Player Stats ..including items
        /// </summary>
        [JsonIgnore]
        private Dictionary<JBAttributeType, float> playerAttributes;

        public JBPlayerStats(int xp, int level, float energy, float health)
        {
            this.XP = xp;
            this.Level = level;
            this.Energy = energy;
            this.Health = health;

            if(playerAttributes == null)
            {
                playerAttributes = new Dictionary<JBAttributeType, float>();
            }
        }

        /// <summary>
        /// Player Stats
        /// </summary>
        public int XP{ get; private set;}
        public int Level { get; private set; }
        public float Energy { get; private set; }
        public float Health { get; private set; }

        /// <summary>
        /// resetPrevious is true, so every attribute is overwritten. The MAX_ entries should come
        /// before their capped stats, since adding a stat clamps against its MAX_.
        /// </summary>
        public void CalculateJBStats(List<JBAttribute> attributes)
        {
            foreach(JBAttribute j in attributes)
            {
                UpdatePlayerStat(j.AttributeType, j.AttributeValue, true, true);
            }
        }

        public void UpdateXP(int xp)
        {
            this.XP = xp;
        }
        public void UpdateLevel(int level)
        {
            this.Level = level;
        }

        public void UpdateEnergy(float energy)
        {
            this.Energy = energy;
        }

        public void UpdateHealth(float health)
        {
            this.Health = health;
        }

        public void UpdatePlayerStat(JBAttributeType attributeType, float value, bool isAdded, bool resetPrevious)
        {
            if (playerAttributes.ContainsKey(attributeType))
            {
                if (resetPrevious)
                {
                    playerAttributes[attributeType] = value;
                }
                else
                {
                    //If...is added to player stat
                    if (isAdded)
                    {
                        // The upper bound is the paired MAX_ attribute. For a stat with no pair
                        // the bound is its own new value, so it is effectively unbounded above. A
                        // missing MAX_ entry reads as 0.
                        playerAttributes[attributeType] = UnityEngine.Mathf.Clamp(playerAttributes[attributeType] += value, 0,
                            GetPlayerStat(RespectiveAttribute(attributeType)));
                    }

                    //else consumed from player stat
                    else
                    {
                        // Consumption floors at 0. With 5 energy and 8 consumed, energy becomes 0.
                        playerAttributes[attributeType] = UnityEngine.Mathf.Max((playerAttributes[attributeType] -= value), 0);
                    }
                }
            }
            // add attribute value if it doesn't exist yet
            else if(isAdded)
            {
                playerAttributes.Add(attributeType , value);
            }

            // The event reports the new value with its cap, and for an unpaired attribute the cap
            // is the value itself. A missing attribute or MAX_ entry reads as 0 here.
            JBEvent.OnAttributeChanged(this, new AttributeArgs(attributeType, GetPlayerStat(attributeType), GetPlayerStat(RespectiveAttribute(attributeType))));
        }

        public void UpdatePlayerStat(JBInventoryItem item, bool isConsumed)
        {
            // Nothing happens unless the flag is true, so passing false skips stat changes
            // entirely.
            if(!isConsumed)
            {
                return;
            }

            if(item == null)
            {
                MyDebug.Log("Item not found");
                return;
            }

           foreach(JBAttribute att in item.ItemAttributes)
            {
                // Items always add their attributes, never subtract, because isConsumed is true at
                // this point.
                UpdatePlayerStat(att.AttributeType, att.AttributeValue, isConsumed, false);
            }
        }

        public float GetPlayerStat(JBAttributeType attribute)
        {
            if(playerAttributes.ContainsKey(attribute))
            {
                return playerAttributes[attribute];
            }

            MyDebug.Log("No Attribute found: " + attribute);
            // A missing attribute reads as 0 instead of throwing.
            return 0;
        }

        /// <summary>
        /// Maps a current-value stat to the stat that caps it. Anything unlisted maps to itself.
        /// </summary>
        private JBAttributeType RespectiveAttribute(JBAttributeType attribute)
        {
            switch(attribute)
            {
                case JBAttributeType.ENERGY:
                    return JBAttributeType.MAX_ENERGY;
                case JBAttributeType.HEALTH:
                    return JBAttributeType.MAX_HEALTH;
                case JBAttributeType.SHIELD:
                    return JBAttributeType.MAX_SHIELD;
                case JBAttributeType.XP:
                    return JBAttributeType.MAX_XP;
                default :
                    return attribute;
            }
        }
    }
}
