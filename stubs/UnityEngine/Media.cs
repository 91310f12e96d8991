// Stand-in for Unity: animation, sound, materials, renderers, cameras, particles, visual effects
// and gizmos. Nothing is drawn or heard: each records what the scripts set, so the host can show
// it. A particle system's shot is one ray along its forward, reported by OnParticleCollision.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        /// <summary>The stand-in's own: the state that Play last started.</summary>
        public string playedState;

        public void Play(string stateName) => playedState = stateName;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Shader shader;

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
    }

    public class Texture2D : Object
    {
    }

    public class Renderer : Component
    {
        private Material instance;
        public bool enabled = true;

        /// <summary>This renderer's own material.</summary>
        public Material material
        {
            get { return instance ??= new Material(); }
            set { instance = value; }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Camera : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Fires along the system's forward: the first solid collider on that line is reported to
        /// this object's behaviours as OnParticleCollision(its GameObject).
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            if (Physics.Cast(transform.position, transform.forward, out RaycastHit hit, Mathf.Infinity, ~0, true))
            {
                Host.Send(gameObject, "OnParticleCollision", hit.collider.gameObject);
            }
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Every parameter counts as exposed.</summary>
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.VFX
{
    public class VisualEffect : Behaviour
    {
        /// <summary>The stand-in's own: whether Play was called.</summary>
        public bool played;

        public void Play() => played = true;
    }
}
