/*
 * Defines the EventArgs payloads passed with game events: attribute changes, achievement updates,
 * mission progress, player actions and removed items. Each class copies its constructor arguments
 * into properties with private setters, so handlers can read these values but cannot change them.
 * ItemRemovedArgs.NpcTag is the exception, because it is a public field. The environment observer
 * raises ItemRemovedArgs when the player picks up a coin.
 */
using System;
using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.Events
{
    public class AttributeArgs : EventArgs
    {

        /// <summary>
        /// Carries the current and maximum values together, so a handler can get a fraction without
        /// another lookup. For example, 50 and 100 give 0.5.
        /// </summary>
        public AttributeArgs(JBAttributeType type, float attributeValue, float attributeMaxValue)
        {
            AttributeType = type;
            AttributeValue = attributeValue;
            AttributeMaxValue = attributeMaxValue;
        }

        /// <summary>
        /// Attribute like health, armour etc
        /// </summary>
        public JBAttributeType AttributeType { get; private set; }

        /// <summary>
        /// Value of attribute
        /// </summary>
        public float AttributeValue { get; private set; }

        /// <summary>
        /// Max Value of attribute
        /// </summary>
        public float AttributeMaxValue { get; private set; }
    }

    public class AchievementArgs : EventArgs
    {
        /// <summary>
        /// The parameters come in the order value, key, flag, which differs from the order the
        /// properties are declared. Check the order when passing arguments by position.
        /// </summary>
        public AchievementArgs(float achievementValue, string achievementKey, bool replaceValue)
        {
            AchievementValue = achievementValue;
            AchievementKey = achievementKey;
            ReplaceValue = replaceValue;
        }

        public string AchievementKey { get; private set; }

        public float AchievementValue { get; private set; }

        public bool ReplaceValue { get; private set; }
    }

    public class MissionArgs : EventArgs
    {
        public MissionArgs(string missionID, string currentDescription, float currentProgress, float targetProgress,
            string nextDescription)
        {
            MissionID = missionID;
            CurrentDescription = currentDescription;
            CurrentProgress = currentProgress;
            TargetProgress = targetProgress;
            NextDescription = nextDescription;
        }

        public string MissionID { get; private set; }

        public string CurrentDescription { get; private set; }

        public float CurrentProgress { get; private set; }

        public float TargetProgress { get; private set; }
        public string NextDescription { get; private set; }
    }

    public class PlayerActionArgs : EventArgs
    {
        /// <summary>
        /// isActive defaults to false, so a caller that passes only the action reports it as
        /// inactive.
        /// </summary>
        public PlayerActionArgs(PlayerAction action, bool isActive = false)
        {
            Action = action;
            IsActive = isActive;
        }

        public PlayerAction Action { get; private set; }

        public bool IsActive { get; private set; }
    }

    public class ItemRemovedArgs : EventArgs
    {
        /// <summary>
        /// Unlike the other members, this is a public writable field, so any code holding the args
        /// can change it after construction.
        /// </summary>
        public JBItemTag NpcTag;
        
        /// <summary>
        /// Position defaults to Vector3.zero when it is omitted, so an origin position can also
        /// mean that no position was given.
        /// </summary>
        public ItemRemovedArgs(string name, JBItemTag tag, UnityEngine.Vector3 position = default(UnityEngine.Vector3))
        {
            Name = name;
            NpcTag = tag;
            Position = position;
        }

        public string Name { get; private set; }
        
        public UnityEngine.Vector3 Position { get; private set; }
    }




}
