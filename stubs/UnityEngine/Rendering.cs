// Stands in for Unity's rendering side: sprites, materials, renderers, camera and particle systems (state only, nothing drawn).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }

    public sealed class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Material(Shader shader)
        {
            name = shader == null ? "" : shader.name;
        }

        public Vector2 mainTextureOffset { get; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class Camera : Behaviour
    {
    }

    // Plays for `duration` seconds of scaled time after Play (or after being enabled, with playOnAwake).
    public sealed class ParticleSystem : Component
    {
        float startedAt = float.NegativeInfinity;
        bool playing;

        public float duration { get; } = 1f;
        public bool playOnAwake { get; set; } = true;
        public bool enableEmission { get; set; } = true;

        public bool isPlaying
        {
            get { return playing && Time.time - startedAt < duration; }
        }

        public bool IsAlive(bool withChildren)
        {
            if (isPlaying)
            {
                return true;
            }
            if (withChildren)
            {
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>(true))
                {
                    if (child != this && child.isPlaying)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void Play(bool withChildren)
        {
            playing = true;
            startedAt = Time.time;
            if (withChildren)
            {
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>(true))
                {
                    if (child != this)
                    {
                        child.Play(false);
                    }
                }
            }
        }

        void OnEnable()
        {
            if (playOnAwake)
            {
                Play(false);
            }
        }

        void OnDisable()
        {
            playing = false;
        }
    }
}
