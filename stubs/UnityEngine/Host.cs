// Stand-in for the Unity player's frame loop and its static services (no Unity here): Host runs
// the frames (Awake, Start, FixedUpdate, trigger contacts, Update, coroutines, Invoke, tweens,
// animators, particles, LateUpdate, Destroy, scene loads), clones prefabs and takes the host's
// clicks; Time, Screen, Debug, Application, JsonUtility, Gizmos and SceneManager sit beside it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Host
    {
        class Routine
        {
            public MonoBehaviour owner;
            public Coroutine handle;
            public double resumeAt;
            public int resumeFrame;
        }

        class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        static List<Routine> routines = new List<Routine>();
        static List<Pending> invokes = new List<Pending>();
        static List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int holdAwake;
        static int sceneToLoad = -1;
        internal static double now;

        /// <summary>The tween library's per-frame step, run after Invoke.</summary>
        public static Action tweenUpdate;

        public static void RegisterScene(int index, Action build) => scenes[index] = build;

        /// <summary>Unloads every scene object (OnDestroy included) and builds scene index at once.</summary>
        public static void LoadScene(int index)
        {
            foreach (GameObject go in objects.ToList())
            {
                if (!go.isAsset && go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            Sweep();
            contacts.Clear();
            holdAwake++;
            try
            {
                scenes[index]();
            }
            finally
            {
                holdAwake--;
            }
            AwakePending();
        }

        /// <summary>Takes a hierarchy out of the scene: it keeps its fields and gets no messages.</summary>
        public static T Prefab<T>(T original) where T : Object
        {
            GameObject root = original as GameObject ?? ((Component)(Object)original).gameObject;
            foreach (GameObject go in Walk(root))
            {
                go.isAsset = true;
                objects.Remove(go);
                components.RemoveAll(c => c.gameObject == go);
            }
            return original;
        }

        public static IEnumerable<GameObject> rootObjects => objects.Where(go => !go.destroyed && go.transform.parent == null).ToList();

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime); i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            // Every frame lasts exactly one fixed step and runs FixedUpdate exactly once, unlike
            // Unity, where frame time varies and FixedUpdate may run zero or several times per
            // frame.
            Time.deltaTime = Time.fixedDeltaTime;
            now += Time.deltaTime;
            Time.frameCount++;
            AwakePending();
            for (int i = 0; i < components.Count; i++)
            {
                if (components[i] is MonoBehaviour b && !b.started && b.awoken && b.isActiveAndEnabled && !b.destroyed)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            Broadcast("FixedUpdate");
            Physics();
            Broadcast("Update");
            foreach (Routine r in routines.ToList())
            {
                if (routines.Contains(r) && now + 1e-6 >= r.resumeAt && Time.frameCount >= r.resumeFrame)
                {
                    Step(r);
                }
            }
            foreach (Pending p in invokes.ToList())
            {
                if (now + 1e-6 >= p.at)
                {
                    invokes.Remove(p);
                    if (p.owner)
                    {
                        Send(p.owner, p.method);
                    }
                }
            }
            tweenUpdate?.Invoke();
            foreach (Component c in Live())
            {
                if (c is Animator a && a.isActiveAndEnabled)
                {
                    a.Tick(Time.deltaTime);
                }
                else if (c is ParticleSystem ps && ps.gameObject.activeInHierarchy)
                {
                    ps.Tick(Time.deltaTime);
                }
            }
            Broadcast("LateUpdate");
            foreach (var d in destroys.ToList())
            {
                if (now + 1e-6 >= d.Value)
                {
                    destroys.Remove(d);
                    if (d.Key is GameObject go)
                    {
                        DestroyNow(go);
                    }
                    else if (d.Key is Component c && c)
                    {
                        c.gameObject.components.Remove(c);
                        Kill(c);
                    }
                }
            }
            Sweep();
            if (sceneToLoad >= 0)
            {
                int index = sceneToLoad;
                sceneToLoad = -1;
                LoadScene(index);
            }
        }

        static List<Component> Live() => components.Where(c => !c.destroyed && !c.gameObject.isAsset).ToList();

        static void Sweep()
        {
            objects.RemoveAll(go => go.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        static void Broadcast(string method)
        {
            foreach (Component c in Live())
            {
                if (c is MonoBehaviour b && b.started && b.isActiveAndEnabled && !b.destroyed)
                {
                    Send(b, method);
                }
            }
        }

        internal static void AwakePending()
        {
            if (holdAwake > 0)
            {
                return;
            }
            for (int i = 0; i < components.Count; i++)
            {
                Component c = components[i];
                if (!c.awoken && !c.destroyed && !c.gameObject.isAsset && c.gameObject.activeInHierarchy)
                {
                    c.awoken = true;
                    c.OnAwake();
                }
            }
        }

        static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        /// <summary>Calls a script's method by name, as Unity's messages do; an exception is logged.</summary>
        internal static void Send(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m != null)
            {
                Guard(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : args));
            }
        }

        /// <summary>Sends a message to every script on the object.</summary>
        public static void Message(GameObject go, string name, params object[] args)
        {
            foreach (Component c in go.components.ToList())
            {
                if (c is MonoBehaviour b && !b.destroyed)
                {
                    Send(b, name, args);
                }
            }
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        static void Physics()
        {
            List<Component> live = Live();
            foreach (Component c in live)
            {
                if (c is Rigidbody2D rb && rb.gameObject.activeInHierarchy)
                {
                    rb.transform.position += (Vector3)(rb.velocity * Time.fixedDeltaTime);
                }
            }
            List<Collider2D> colliders = live.OfType<Collider2D>().Where(c => c.isActiveAndEnabled).ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Any two overlapping collider bounds on different objects count as a trigger
                    // contact, with no Rigidbody2D or isTrigger needed, and only OnTriggerEnter2D
                    // is sent, unlike Unity, which also needs a body, sends stay and exit messages
                    // and makes non-trigger colliders collide.
                    if (a.gameObject != b.gameObject && a.bounds.Intersects(b.bounds))
                    {
                        touching.Add((a, b));
                        if (!contacts.Contains((a, b)))
                        {
                            Message(a.gameObject, "OnTriggerEnter2D", b);
                            Message(b.gameObject, "OnTriggerEnter2D", a);
                        }
                    }
                }
            }
            contacts = touching;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            Routine r = new Routine { owner = owner, handle = new Coroutine { routine = routine } };
            routines.Add(r);
            Step(r);
            return r.handle;
        }

        static void Step(Routine r)
        {
            bool more = false;
            Guard(() => more = r.handle.routine.MoveNext());
            if (!more || !r.owner)
            {
                routines.Remove(r);
                return;
            }
            r.resumeFrame = Time.frameCount + 1;
            // Only WaitForSeconds delays by time; any other yielded value, a nested coroutine
            // included, resumes the routine on the next frame, unlike Unity, which waits for a
            // nested coroutine to finish.
            r.resumeAt = r.handle.routine.Current is WaitForSeconds w ? now + w.seconds : 0;
        }

        internal static void StopRoutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == (Object)owner);

        internal static void AddInvoke(MonoBehaviour owner, string method, float time) =>
            invokes.Add(new Pending { owner = owner, method = method, at = now + time });

        internal static void Deactivated(GameObject go)
        {
            foreach (GameObject o in Walk(go))
            {
                routines.RemoveAll(r => r.owner.gameObject == o);
            }
        }

        static IEnumerable<GameObject> Walk(GameObject go) =>
            new[] { go }.Concat(go.transform.children.SelectMany(c => Walk(c.gameObject)));

        internal static void RequestScene(int index) => sceneToLoad = index;

        internal static void Destroy(Object obj, float t)
        {
            if (obj is ScriptableObject)
            {
                // A ScriptableObject is marked destroyed at once, its delay is ignored and it gets
                // no OnDestroy, unlike Unity, which destroys it at the end of the frame and sends
                // OnDestroy.
                obj.destroyed = true;
            }
            else if (obj)
            {
                destroys.Add(new KeyValuePair<Object, double>(obj, now + t));
            }
        }

        static void DestroyNow(GameObject go)
        {
            if (!go)
            {
                return;
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                DestroyNow(child.gameObject);
            }
            foreach (Component c in go.components.ToList())
            {
                Kill(c);
            }
            go.destroyed = true;
            if (go.transform.parentT != null)
            {
                go.transform.parentT.children.Remove(go.transform);
            }
        }

        static void Kill(Component c)
        {
            if (c is MonoBehaviour b && b.awoken && !b.destroyed)
            {
                Send(b, "OnDestroy");
            }
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                StopRoutines(mb);
            }
        }

        /// <summary>Instantiate: clones the whole hierarchy; references inside it point into the copy.</summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            holdAwake++;
            try
            {
                GameObject copy = CloneObject(source, null, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map)
                {
                    if (pair.Key is Component)
                    {
                        CopyFields(pair.Key, pair.Value, map);
                    }
                }
                if (position.HasValue)
                {
                    copy.transform.position = position.Value;
                    copy.transform.rotation = rotation.Value;
                }
            }
            finally
            {
                holdAwake--;
            }
            AwakePending();
            return map[original];
        }

        static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : null);
            go.SetActive(source.activeSelf);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.parentT = parent;
            if (parent != null)
            {
                parent.children.Add(go.transform);
            }
            foreach (Component c in source.components)
            {
                if (!(c is Transform))
                {
                    map[c] = go.AddComponent(c.GetType());
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CloneObject(child.gameObject, go.transform, map);
            }
            return go;
        }

        static void CopyFields(object source, object copy, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
#pragma warning disable SYSLIB0050
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(f.FieldType)
                        || (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null))
                    {
                        continue;
                    }
#pragma warning restore SYSLIB0050
                    f.SetValue(copy, CopyValue(f.GetValue(source), map));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object inCopy) ? inCopy : o;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            // Any other reference, such as an instance of a plain class, is shared with the
            // original, unlike Unity, which gives the clone its own copy of a serializable class
            // field.
            return value;
        }

        /// <summary>A click as the host's pointer gives it: a Button, a Toggle, or an object with an enabled collider.</summary>
        public static bool Click(GameObject go)
        {
            if (!go || !go.activeInHierarchy)
            {
                return false;
            }
            UI.Button button = go.GetComponent<UI.Button>();
            UI.Toggle toggle = go.GetComponent<UI.Toggle>();
            Collider2D collider = go.GetComponent<Collider2D>();
            if (button)
            {
                if (button.enabled && button.interactable)
                {
                    button.onClick.Invoke();
                    return true;
                }
            }
            else if (toggle)
            {
                if (toggle.enabled && toggle.interactable)
                {
                    toggle.isOn = !toggle.isOn;
                    return true;
                }
            }
            else if (collider && collider.enabled)
            {
                Message(go, "OnMouseDown");
                Message(go, "OnMouseUp");
                Message(go, "OnMouseUpAsButton");
                return true;
            }
            return false;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size unless the host sets it, unlike Unity, which reports the actual
        /// window or display.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class Application
    {
        /// <summary>
        /// The current directory, unlike Unity, which gives a per-user folder for the application.
        /// </summary>
        public static string persistentDataPath { get; set; } = ".";
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        /// <summary>As Unity's console shows it: the exception and the frame it came from.</summary>
        public static void LogException(Exception e)
        {
            string at = (e.StackTrace ?? "").Split('\n')[0].Trim();
            Console.WriteLine(e.GetType().Name + ": " + e.Message + (at.Length > 0 ? " " + at : ""));
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json writes public fields and public properties but skips private fields,
        /// unlike Unity's JsonUtility, which writes public and SerializeField fields and no
        /// properties.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        /// <summary>Every line drawn, in world space: nothing renders them, so the host reads them here.</summary>
        public static List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();

        public static void DrawLine(Vector3 from, Vector3 to) => lines.Add((matrix.MultiplyPoint(from), matrix.MultiplyPoint(to), color));
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is swapped at the end of the frame.</summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Host.RequestScene(sceneBuildIndex);
            return new AsyncOperation();
        }
    }
}
