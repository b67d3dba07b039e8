// Stand-in for Unity's built-in components (no Unity here, nothing is drawn or heard): Camera,
// SpriteRenderer, 2D colliders and Rigidbody2D, Animator, ParticleSystem and AudioSource, with
// the state and timing the game's scripts read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// Takes the first enabled camera on an active object and ignores tags, unlike Unity, which
        /// wants the MainCamera tag.
        /// </summary>
        public static Camera main => Host.objects.Where(go => !go.destroyed && !go.isAsset && go.activeInHierarchy)
            .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>Orthographic: screen pixels to world units around the camera's position.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // Every camera is treated as orthographic and its rotation is ignored, unlike Unity.
            float halfHeight = orthographicSize;
            float halfWidth = orthographicSize * Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * halfWidth, c.y + (p.y / Screen.height * 2 - 1) * halfHeight, c.z + p.z);
        }
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public Vector2 size { get; set; } = Vector2.one;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // Rotation is ignored, unlike Unity, whose bounds enclose the rotated sprite.
                return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0));
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public abstract class Collider2D : Behaviour
    {
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public Vector2 offset { get; set; }

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // Rotation is ignored, unlike Unity, whose bounds enclose the rotated box.
                return new Bounds(transform.TransformPoint(offset), new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0));
            }
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];

        public override Bounds bounds
        {
            get
            {
                if (points.Length == 0)
                {
                    return new Bounds(transform.position, Vector3.zero);
                }
                Vector3[] world = points.Select(p => transform.TransformPoint(p)).ToArray();
                Vector3 min = new Vector3(world.Min(p => p.x), world.Min(p => p.y), 0);
                Vector3 max = new Vector3(world.Max(p => p.x), world.Max(p => p.y), 0);
                return new Bounds((min + max) / 2, max - min);
            }
        }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// No gravity, mass or drag act here, unlike Unity's default dynamic body, which falls
        /// under gravity.
        /// </summary>
        public Vector2 velocity { get; set; }

        /// <summary>A force over one fixed step; the body then moves at its velocity each step.</summary>
        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
    }

    /// <summary>A state of an animator controller: the host sets its length, the bool that enters
    /// it (none for the entry state) and the method an animation event calls at its end.</summary>
    public class AnimatorState
    {
        public string name;
        public float length = 1;
        public string enterBool;
        public string endEvent;
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime;
        public float length;
        public bool IsName(string stateName) => stateName == name;
    }

    /// <summary>states[0] is the entry state; a state is entered while its bool is true and left
    /// for the entry state when the bool is false again.</summary>
    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1;
        public List<AnimatorState> states = new List<AnimatorState>();
        [NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] int current;
        [NonSerialized] float time;
        [NonSerialized] bool ended;

        public Animator AddState(string name, float length, string enterBool = null, string endEvent = null)
        {
            states.Add(new AnimatorState { name = name, length = length, enterBool = enterBool, endEvent = endEvent });
            return this;
        }

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (states.Count == 0)
            {
                return new AnimatorStateInfo { name = "" };
            }
            AnimatorState s = states[current];
            return new AnimatorStateInfo { name = s.name, length = s.length, normalizedTime = s.length > 0 ? time / s.length : 1 };
        }

        internal void Tick(float dt)
        {
            if (states.Count == 0)
            {
                return;
            }
            int next = current == 0 ? states.FindIndex(s => s.enterBool != null && GetBool(s.enterBool)) : GetBool(states[current].enterBool) ? current : 0;
            if (next > 0 || (current != 0 && next == 0))
            {
                if (next != current)
                {
                    current = next;
                    time = 0;
                    ended = false;
                }
            }
            time += dt * speed;
            AnimatorState state = states[current];
            if (!ended && time >= state.length)
            {
                ended = true;
                if (state.endEvent != null)
                {
                    Host.Message(gameObject, state.endEvent);
                }
            }
        }
    }

    public enum ParticleSystemStopAction
    {
        None,
        Disable,
        Destroy,
        Callback
    }

    /// <summary>No particles are drawn: a system plays for its duration (for ever when it loops).</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        public bool playOnAwake = true;
        bool loop = true;
        ParticleSystemStopAction stopAction;
        [NonSerialized] bool playing;
        [NonSerialized] float time;

        public struct MainModule
        {
            ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public bool loop { get { return system.loop; } set { system.loop = value; } }
            public ParticleSystemStopAction stopAction { get { return system.stopAction; } set { system.stopAction = value; } }
        }

        public MainModule main => new MainModule(this);
        public bool isPlaying => playing;

        public void Play()
        {
            playing = true;
            time = 0;
        }

        /// <summary>A stop with the Callback action sends OnParticleSystemStopped to the object.</summary>
        public void Stop()
        {
            if (!playing)
            {
                return;
            }
            playing = false;
            // Disable and Destroy do nothing and the callback is immediate, unlike Unity, which
            // disables or destroys the object, or calls back, once the remaining particles have
            // died.
            if (stopAction == ParticleSystemStopAction.Callback)
            {
                Host.Message(gameObject, "OnParticleSystemStopped");
            }
        }

        internal override void OnAwake()
        {
            if (playOnAwake)
            {
                Play();
            }
        }

        internal void Tick(float dt)
        {
            time += dt;
            if (playing && !loop && time >= duration)
            {
                Stop();
            }
        }
    }

    /// <summary>No audio device: Play logs one line naming the source.</summary>
    public class AudioSource : Behaviour
    {
        public bool loop { get; set; }
        [NonSerialized] bool playing;
        public bool isPlaying => playing;

        public void Play()
        {
            // Nothing ever finishes playing, so isPlaying stays true until Pause or Stop.
            playing = true;
            Debug.Log("sound: " + name);
        }

        public void Pause() => playing = false;
        public void Stop() => playing = false;
    }
}
