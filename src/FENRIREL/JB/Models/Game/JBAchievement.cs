/*
 * Tracks one achievement's progress toward a target and moves its state between in progress and
 * completed as progress is added or set. UpdateProgress and SetProgress both clamp progress into
 * the range from 0 to TargetProgress and leave a COMPLETED or CLAIMED achievement untouched, so
 * only UpdateState can move it further, for example to CLAIMED.
 */
using UnityEngine;
using FENRIREL.JB.Models.Base;
using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.Models.Game
{
    public class JBAchievement : JBObject
    {
        public JBAchievement(string id, string name, string description, int rewardPoints,
            float targetProgress, float currentProgress, JBAchievementState state, string achievementKey) : base(id, name, description)
        {
            this.TargetProgress = targetProgress;
            this.CurrentProgress = currentProgress;
            this.RewardPoints = rewardPoints;
            this.State = state;
            this.AchievementKey = achievementKey;
        }

        /// <summary>
        /// Reward point after getting completition
        /// </summary>
        public int RewardPoints { get; private set;}

        /// <summary>
        /// Desired progress for thid achievement
        /// </summary>
        public float TargetProgress { get; private set;}

        /// <summary>
        /// Current progress
        /// </summary>
        public float CurrentProgress { get; private set;}

        public float TotalProgress
        {
            get
            {
                // Gives the fraction done, e.g. 5 of 20 reads 0.25; with TargetProgress 0 the
                // float division yields NaN or infinity rather than throwing.
                return this.CurrentProgress/TargetProgress;
            }
        }

        /// <summary>
        /// Achievement state
        /// </summary>
        public JBAchievementState State { get; private set;}

        public string AchievementKey { get; private set;}

        /// <summary>
        /// incereses progress by {value}
        /// if target progress is achieved...returns JBAchievementState.COMPLETED
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public JBAchievementState UpdateProgress(float value)
        {
            // Completed and claimed achievements are frozen: later progress neither changes
            // CurrentProgress nor demotes the state.
            if(State == JBAchievementState.COMPLETED || State == JBAchievementState.CLAIMED)
            {
                return State;
            }

            float a;
            this.CurrentProgress = a = this.CurrentProgress + value;
            // Clamping both ways means overshoot completes exactly, e.g. 8 + 5 with target 10
            // becomes 10 and COMPLETED, and a negative value cannot drop progress below 0.
            this.CurrentProgress = Mathf.Clamp(a, 0, this.TargetProgress);

            // Exact float equality works here because the clamp returns TargetProgress itself
            // whenever the sum reaches or passes it.
            if (this.CurrentProgress == TargetProgress)
            {
                State = JBAchievementState.COMPLETED;
            }
            else
            {
                State = JBAchievementState.INPROGRESS;
            }

            return State;
        }

        /// <summary>
        /// sets progress to {value}
        /// if target progress is achieved...returns JBAchievementState.COMPLETED
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public JBAchievementState SetProgress(float value)
        {
            if(State == JBAchievementState.COMPLETED || State == JBAchievementState.CLAIMED)
            {
                return State;
            }

            // Unlike UpdateProgress this replaces progress, so with target 10, SetProgress(3)
            // after 7 lowers it to 3 and keeps the state INPROGRESS.
            this.CurrentProgress = Mathf.Clamp(value, 0, this.TargetProgress);

            if(this.CurrentProgress ==  this.TargetProgress)
            {
                State = JBAchievementState.COMPLETED;
            }
            else
            {
                State = JBAchievementState.INPROGRESS;
            }

            return State;
        }

        /// <summary>
        /// Updated achievement state
        /// </summary>
        /// <param name="state"></param>
        public void UpdateState(JBAchievementState state)
        {
            // Sets any state with no checks, bypassing the freeze that the progress methods apply.
            this.State = state;
        }
    }
}
