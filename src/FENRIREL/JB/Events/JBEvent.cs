/*
 * A static, application-wide event hub: publishers call the On* methods, and listeners attach to
 * the public delegate fields. The EventHandler fields pass the sender and an argument object. The
 * Action fields pass a single value. Each raiser checks for a null delegate first, so raising an
 * event with no listeners does nothing instead of throwing. Handlers run synchronously on the
 * caller's thread, in the order they were added.
 */
using System;
using UnityEngine;
using FENRIREL.JB.Utils.Enums;

namespace FENRIREL.JB.Events
{
    public static class JBEvent
    {
        /// <summary>
        /// These are plain public fields rather than events, so any code can invoke them, clear
        /// them, or overwrite them with "=". Listeners should use "+=" and "-=" so they keep the
        /// other handlers attached.
        /// </summary>
        public static EventHandler<AttributeArgs> AttributeChanged;
        public static EventHandler<AchievementArgs> AchievementUpdated;
        public static EventHandler<MissionArgs> MissionUpdated;
        public static EventHandler<PlayerActionArgs> PlayerAction;
        public static EventHandler<ItemRemovedArgs> ItemRemoved;

        // Simple Actions
        public static Action<int> AchievementCountUpdated;
        public static Action<GameLanguage> LanguageChanged;
        public static Action<float> SfxVolumeChanged;
        public static Action<float> MusicVolumeChanged;
        public static Action<int> BugCollected;
        public static Action<int> SuperPowerReady;

        /// <summary>
        /// The null check matters because a delegate with no subscribers is null, and invoking it
        /// would throw. If one handler throws, the handlers after it in the list do not run.
        /// </summary>
        public static void OnAttributeChanged(object sender, AttributeArgs args)
        {
            if (AttributeChanged != null)
            {
                AttributeChanged(sender, args);
            }
        }

        public static void OnAchievementUpdated(object sender, AchievementArgs args)
        {
            if (AchievementUpdated != null)
            {
                AchievementUpdated(sender, args);
            }
        }

        public static void OnMissionUpdated(object sender, MissionArgs args)
        {
            if (MissionUpdated != null)
            {
                MissionUpdated(sender, args);
            }
        }

        public static void OnPlayerAction(object sender, PlayerActionArgs args)
        {
            if (PlayerAction != null)
            {
                PlayerAction(sender, args);
            }
        }

        public static void OnItemRemoved(object sender, ItemRemovedArgs args)
        {
            if (ItemRemoved != null)
            {
                ItemRemoved(sender, args);
            }
        }

        /// <summary>
        /// The Action-based raisers below follow the same null-guard pattern but carry only the
        /// value, with no sender.
        /// </summary>
        public static void OnAchievementCountUpdated(int count)
        {
            if (AchievementCountUpdated != null)
            {
                AchievementCountUpdated(count);
            }
        }

        public static void OnLanguageChanged(GameLanguage language)
        {
            if (LanguageChanged != null)
            {
                LanguageChanged(language);
            }
        }

        public static void OnSfxVolumeChanged(float volume)
        {
            if (SfxVolumeChanged != null)
            {
                SfxVolumeChanged(volume);
            }
        }

        public static void OnMusicVolumeChanged(float volume)
        {
            if (MusicVolumeChanged != null)
            {
                MusicVolumeChanged(volume);
            }
        }

        public static void OnBugCollected(int id)
        {
            if (BugCollected != null)
            {
                BugCollected(id);
            }
        }

        public static void OnSuperPowerReady(int id)
        {
            if (SuperPowerReady != null)
            {
                SuperPowerReady(id);
            }
        }
    }
}
