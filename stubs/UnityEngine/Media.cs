// A stand-in for the Unity engine: animation, sound, particles, lines and art assets. Nothing is
// drawn or heard; what the scripts set can be read back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        // The state the animation is in, as the host sets it.
        public string currentState = "";

        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        /// <summary>
        /// layerIndex is ignored: every layer reports the same currentState.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(currentState);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        /// <summary>
        /// Only an exact match counts, while Unity's also accepts the name prefixed by its layer.
        /// </summary>
        public bool IsName(string name) => state == name;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
    }

    public struct ParticleCollisionEvent
    {
        public Vector3 intersection { get; internal set; }
    }

    public class ParticleSystem : Component
    {
        readonly Dictionary<GameObject, List<ParticleCollisionEvent>> collisions = new Dictionary<GameObject, List<ParticleCollisionEvent>>();

        public int particleCount { get; private set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Emitted particles are only counted and never expire, so particleCount never falls,
        /// unlike Unity's.
        /// </summary>
        public void Emit(int count) => particleCount += count;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        // The host hands the points where this system's particles hit other, before it sends OnParticleCollision.
        public void SetCollisionEvents(GameObject other, params Vector3[] intersections) =>
            collisions[other] = intersections.Select(p => new ParticleCollisionEvent { intersection = p }).ToList();

        public int GetCollisionEvents(GameObject go, List<ParticleCollisionEvent> collisionEvents)
        {
            collisionEvents.Clear();
            if (collisions.TryGetValue(go, out List<ParticleCollisionEvent> events)) collisionEvents.AddRange(events);
            return collisionEvents.Count;
        }
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class LineRenderer : Component
    {
        readonly Vector3[] positions = new Vector3[2];

        public Material material = new Material();

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }
}
