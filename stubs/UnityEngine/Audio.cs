// Stands in for Unity's AudioClip and AudioSource: playing state only, no sound.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public static AudioClip Create(string name)
        {
            return new AudioClip { name = name };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        bool playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        /// <summary>
        /// Fixed true and read-only here; Unity lets playOnAwake be set.
        /// </summary>
        public bool playOnAwake { get; } = true;

        public bool isPlaying
        {
            get { return playing && isActiveAndEnabled; }
        }

        public void Play()
        {
            playing = clip != null;
        }

        public void Stop()
        {
            playing = false;
        }

        void OnEnable()
        {
            if (playOnAwake && clip != null)
            {
                Play();
            }
        }

        void OnDisable()
        {
            playing = false;
        }
    }
}
