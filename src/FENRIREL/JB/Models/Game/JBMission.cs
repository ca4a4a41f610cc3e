using FENRIREL.JB.Models.Base;
using FENRIREL.JB.Utils.Enums;
using UnityEngine;

namespace FENRIREL.JB.Models.Game
{
    /// <summary>
    /// Unlike JBAchievement, a mission has no state. Progress keeps changing after the target is
    /// reached, and callers decide what completion means.
    /// </summary>
    public class JBMission : JBObject
    {
        public JBMission(string id, string name, string description, float targetProgress,
            float currentProgress, int skipCost, int gems, int coins, int xp) : base(id, name, description)
        {
            this.TargetProgress = targetProgress;
            this.CurrentProgress = currentProgress;
            this.SkipCost = skipCost;
            this.XP = xp;
            this.Coins = coins;
            this.Gems = gems;
        }

        /// <summary>
        /// Desired progress for this mission
        /// </summary>
        public float TargetProgress { get; private set;}

        /// <summary>
        /// Current progress
        /// </summary>
        public float CurrentProgress { get; private set;}

        public int SkipCost { get; private set;}

        public int Coins { get; private set;}

        public int Gems { get; private set;}

        public int XP{ get; private set;}

        /// <summary>
        /// incereses progress by {value}
        /// if target progress is achieved...returns true
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool UpdateProgress(float value)
        {
            float a;
            this.CurrentProgress = a = this.CurrentProgress + value;
            // Progress is clamped to 0..TargetProgress, so the equality check below holds on any
            // overshoot. With target 3, current 2 and value 4, progress becomes 3 and the method
            // returns true.
            this.CurrentProgress = Mathf.Clamp(a, 0, this.TargetProgress);

            return (this.CurrentProgress ==  this.TargetProgress);
        }

        /// <summary>
        /// sets progress to {value}
        /// if target progress is achieved...returns true
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool SetProgress(float value)
        {
            // Replaces progress outright with the same clamp. A negative value resets it to 0.
            this.CurrentProgress = Mathf.Clamp(value, 0, this.TargetProgress);

            return (this.CurrentProgress ==  this.TargetProgress);
        }
    }
}
