// Stand-in for Unity's built-in components and assets (part of the engine, not rebuilt): they keep
// the state that the scripts set and read; nothing is simulated, drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
    }

    public class Collider : Behaviour
    {
    }

    public class BoxCollider : Collider
    {
    }

    public class Animator : Behaviour
    {
        public readonly HashSet<string> triggers = new HashSet<string>();

        /// <summary>
        /// A trigger stays set until ResetTrigger here; Unity's Animator also clears it when a
        /// transition uses it.
        /// </summary>
        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        public void ResetTrigger(string name)
        {
            triggers.Remove(name);
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Stays true until Pause or Stop; Unity also clears it when the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class Camera : Behaviour
    {
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class SkinnedMeshRenderer : Behaviour
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return floats.TryGetValue(name, out float value) ? value : 0f;
        }

        public override string ToString()
        {
            return name + " {" + string.Join(", ", floats.Select(f => f.Key + " " + f.Value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture))) + "}";
        }
    }

    public class Sprite : Object
    {
    }
}
