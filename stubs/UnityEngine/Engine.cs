// Stand-in for the engine's player loop and its static services (Time, Input, Application, Screen,
// Debug), plus the host side (Engine) that the start and the tests use to register scenes and
// prefabs, give input, run frames and read what was drawn, played and logged. Nothing in src/ calls
// Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public class Draw
        {
            public string Kind;
            public Rect Rect;
            public string Content;
            public Color Color;
            public override string ToString()
            {
                string alpha = Color.a < 1 ? string.Format(" alpha {0:0.##}", Color.a) : "";
                return string.Format("{0} {1} \"{2}\"{3}", Kind, Rect, Content, alpha);
            }
        }

        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<string> s_sceneNames = new List<string>();
        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static bool s_makingAsset, s_building;
        static readonly List<MonoBehaviour> s_pendingAwake = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, double>> s_destroyQueue = new List<KeyValuePair<Object, double>>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly Dictionary<MethodKey, MethodInfo> s_methods = new Dictionary<MethodKey, MethodInfo>();
        static HashSet<Tuple<Collider, Collider>> s_touching = new HashSet<Tuple<Collider, Collider>>();
        internal static readonly HashSet<Tuple<Collider, Collider>> s_ignored = new HashSet<Tuple<Collider, Collider>>();
        static string s_pendingLoad;
        static AsyncOperation s_pendingOperation;
        internal static double s_time;
        internal static int s_frame;
        internal static List<Draw> s_draws = new List<Draw>();
        internal static List<Draw> s_lastDraws = new List<Draw>();
        static readonly List<string> s_sounds = new List<string>();
        static readonly List<string> s_effects = new List<string>();
        static readonly List<string> s_log = new List<string>();

        public static float FrameStep = 1f / 60f;
        public static int Pads = 1;
        public static bool QuitRequested { get; internal set; }
        public static string LoadedScene { get; private set; }
        public static int LoadedSceneIndex { get; private set; }
        public static IReadOnlyList<Draw> Draws { get { return s_lastDraws; } }
        public static IEnumerable<GameObject> SceneObjects { get { return s_objects.ToArray(); } }

        class InvokeEntry
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Due;
            public float Repeat;
        }

        struct MethodKey : IEquatable<MethodKey>
        {
            public Type Type; public string Name; public int Args;
            public bool Equals(MethodKey o) { return Type == o.Type && Name == o.Name && Args == o.Args; }
            public override int GetHashCode() { return Type.GetHashCode() ^ Name.GetHashCode() ^ Args; }
        }

        // ---------------------------------------------------------------- host side

        /// <summary>Destroys everything and forgets scenes, prefabs, time, input and records.</summary>
        public static void Reset()
        {
            foreach (var go in s_objects.ToArray())
                if (go.transform.m_parent == null) DestroyNow(go);
            s_objects.Clear();
            s_sceneNames.Clear();
            s_scenes.Clear();
            s_pendingAwake.Clear();
            s_destroyQueue.Clear();
            s_coroutines.Clear();
            s_invokes.Clear();
            s_touching.Clear();
            s_ignored.Clear();
            s_pendingLoad = null;
            s_time = 0;
            s_frame = 0;
            s_draws = new List<Draw>();
            s_lastDraws = new List<Draw>();
            s_sounds.Clear();
            s_effects.Clear();
            s_log.Clear();
            Pads = 1;
            QuitRequested = false;
            LoadedScene = null;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Screen.width = 1280;
            Screen.height = 720;
            AudioListener.pause = false;
            Input.Clear();
            OuyaSDK.ResetStore();
        }

        public static void RegisterScene(string name, Action build)
        {
            s_sceneNames.Add(name);
            s_scenes[name] = build;
        }

        /// <summary>Builds an asset: a tree out of the scene that Instantiate copies into it.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            bool outer = s_makingAsset;
            s_makingAsset = true;
            try
            {
                var root = new GameObject(name);
                build(root);
                return root;
            }
            finally { s_makingAsset = outer; }
        }

        /// <summary>Loads a scene now, as a level load at the end of a frame would.</summary>
        public static void LoadScene(string name)
        {
            Action build;
            if (!s_scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered.");
                return;
            }
            foreach (var go in s_objects.ToArray())
                if (go.transform.m_parent == null && !go.m_keepOnLoad && !go.m_destroyed) DestroyNow(go);
            LoadedScene = name;
            LoadedSceneIndex = s_sceneNames.IndexOf(name);
            s_building = true;
            try { build(); }
            finally { s_building = false; }
            var pending = s_pendingAwake.ToArray();
            s_pendingAwake.Clear();
            foreach (var mb in pending)
                if (Alive(mb) && mb.gameObject.activeInHierarchy && !mb.m_awoken) Awake(mb);
            foreach (var mb in pending)
                if (Alive(mb) && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        public static void Hold(string input, float value = 1f) { Input.Hold(input, value); }
        public static void Release(string input) { Input.Release(input); }
        public static void Press(string input) { Input.Press(input); }
        public static void KeyUp(string key) { Input.KeyUp(key); }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameStep);
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static List<string> TakeSounds() { return Take(s_sounds); }
        public static List<string> TakeEffects() { return Take(s_effects); }
        public static List<string> TakeLog() { return Take(s_log); }
        static List<string> Take(List<string> list) { var copy = new List<string>(list); list.Clear(); return copy; }

        /// <summary>Calls OnDrawGizmos on the active scene behaviours, as the editor's scene view does.</summary>
        public static List<Draw> DrawGizmos()
        {
            var saved = s_draws;
            s_draws = new List<Draw>();
            Gizmos.s_drawing = true;
            try
            {
                foreach (var mb in Behaviours(false)) Call(mb, "OnDrawGizmos");
                return s_draws;
            }
            finally { Gizmos.s_drawing = false; s_draws = saved; }
        }

        // ---------------------------------------------------------------- records

        internal static void RecordSound(string clip, GameObject source) { s_sounds.Add(clip + " @ " + source.name); }
        internal static void RecordEffect(string what) { s_effects.Add(what); }
        internal static void Log(string line) { s_log.Add(line); }
        internal static void RecordDraw(string kind, Rect rect, string content)
        {
            s_draws.Add(new Draw { Kind = kind, Rect = rect, Content = content, Color = GUI.color });
        }

        // ---------------------------------------------------------------- objects

        internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.m_destroyed; }

        internal static void Register(GameObject go)
        {
            if (s_makingAsset) go.m_isAsset = true;
            else s_objects.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || c.gameObject.m_isAsset) return;
            if (s_building) s_pendingAwake.Add(mb);
            else if (c.gameObject.activeInHierarchy)
            {
                Awake(mb);
                if (mb.enabled && Alive(mb)) Call(mb, "OnEnable");
            }
        }

        internal static void Activated(GameObject go)
        {
            if (go.m_isAsset || s_building || !go.activeInHierarchy) return;
            foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>())
            {
                if (!mb.m_awoken) Awake(mb);
                if (mb.enabled && Alive(mb)) Call(mb, "OnEnable");
            }
        }

        static void Awake(MonoBehaviour mb)
        {
            mb.m_awoken = true;
            Call(mb, "Awake");
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            s_destroyQueue.Add(new KeyValuePair<Object, double>(obj, s_time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (!Alive(obj)) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var c = (Component)obj;
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                // Unlike Unity, this stub never calls OnDisable before OnDestroy when a behaviour
                // is destroyed. Unity calls OnDisable first on an enabled behaviour whose object
                // is active.
                if (c is MonoBehaviour && ((MonoBehaviour)c).m_awoken) Call((MonoBehaviour)c, "OnDestroy");
                c.gameObject.m_components.Remove(c);
                c.m_destroyed = true;
                return;
            }
            foreach (var child in go.transform.m_children.ToArray()) DestroyNow(child.gameObject);
            // This stub calls only OnDestroy, and only on behaviours that have woken. Unity would
            // call OnDisable first on each enabled, active behaviour.
            foreach (var c in go.m_components.ToArray())
                if (c is MonoBehaviour && ((MonoBehaviour)c).m_awoken) Call((MonoBehaviour)c, "OnDestroy");
            foreach (var c in go.m_components) c.m_destroyed = true;
            go.m_destroyed = true;
            if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
            s_objects.Remove(go);
        }

        /// <summary>
        /// Copies a tree: every component with its public fields; references into the original tree
        /// point into the copy. The copy joins the scene and its behaviours wake at once (or with the
        /// scene, while it is being built).
        /// </summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            bool outer = s_makingAsset, building = s_building;
            s_makingAsset = false;
            s_building = true;
            GameObject copy;
            int pendingFrom = s_pendingAwake.Count;
            try
            {
                copy = CloneTree(source, null, map);
                foreach (var pair in map)
                    if (pair.Key is Component && !(pair.Key is Transform))
                        CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            finally { s_makingAsset = outer; s_building = building; }
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            if (!s_building)
            {
                var woken = s_pendingAwake.GetRange(pendingFrom, s_pendingAwake.Count - pendingFrom);
                s_pendingAwake.RemoveRange(pendingFrom, woken.Count);
                foreach (var mb in woken)
                    if (Alive(mb) && mb.gameObject.activeInHierarchy && !mb.m_awoken) Awake(mb);
                foreach (var mb in woken)
                    if (Alive(mb) && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
            }
            return original is GameObject ? (Object)copy : map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.tag = source.tag;
            go.m_active = source.m_active;
            map[source] = go;
            var t = go.transform;
            t.m_parent = parent;
            if (parent != null) parent.m_children.Add(t);
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            map[source.transform] = t;
            foreach (var c in source.m_components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_gameObject = go;
                go.m_components.Add(nc);
                nc.CopyFrom(c);
                map[c] = nc;
                ComponentAdded(nc);
            }
            foreach (var child in source.transform.m_children)
                CloneTree(child.gameObject, t, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (!(from is MonoBehaviour)) return;
            // This stub copies only public instance fields, never delegates. Unity's Instantiate
            // also copies private fields marked with SerializeField and leaves out public fields
            // it cannot serialize.
            foreach (var f in from.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            var obj = value as Object;
            if (!ReferenceEquals(obj, null))
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            var array = value as Array;
            if (array != null)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            var list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            var type = value.GetType();
            if (!type.IsValueType && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute), false))
            {
                var copy = Activator.CreateInstance(type, true);
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    f.SetValue(copy, CopyValue(f.GetValue(value), map));
                return copy;
            }
            return value;
        }

        // ---------------------------------------------------------------- calls by name

        static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = new MethodKey { Type = type, Name = name, Args = args };
            MethodInfo found;
            if (s_methods.TryGetValue(key, out found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethod) { found = m; break; }
            }
            s_methods[key] = found;
            return found;
        }

        /// <summary>Calls a callback by name if the behaviour has it; an exception is logged and play goes on.</summary>
        internal static bool Call(MonoBehaviour mb, string name, params object[] args)
        {
            var m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null) return false;
            try
            {
                var result = m.Invoke(mb, args);
                var routine = result as IEnumerator;
                if (routine != null) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            return true;
        }

        internal static void LogException(Exception e)
        {
            var where = (e.StackTrace ?? "").Split('\n').FirstOrDefault() ?? "";
            Debug.LogError(e.GetType().Name + ": " + e.Message + " " + where.Trim());
        }

        internal static void Send(GameObject go, string name, object value, bool hasValue, bool requireReceiver)
        {
            bool received = false;
            foreach (var mb in go.m_components.OfType<MonoBehaviour>().ToArray())
            {
                if (hasValue && Call(mb, name, value)) received = true;
                else if (Call(mb, name)) received = true;
            }
            if (!received && requireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---------------------------------------------------------------- coroutines and invokes

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { m_owner = owner, m_routine = routine };
            s_coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                if (!c.m_routine.MoveNext()) { c.m_done = true; return; }
            }
            catch (Exception e)
            {
                c.m_done = true;
                LogException(e);
                return;
            }
            c.m_wait = c.m_routine.Current;
            c.m_yieldFrame = s_frame;
            var w = c.m_wait as WaitForSeconds;
            if (w != null) c.m_resumeAt = s_time + w.m_seconds;
        }

        static bool Ready(Coroutine c)
        {
            if (c.m_wait is WaitForSeconds) return s_time >= c.m_resumeAt - 1e-6;
            var other = c.m_wait as Coroutine;
            if (other != null) return other.m_done;
            var op = c.m_wait as AsyncOperation;
            if (op != null) return op.isDone;
            // Any other yield value resumes on the next frame in this stub, including
            // WaitForEndOfFrame and WaitForFixedUpdate. Unity resumes WaitForEndOfFrame after
            // rendering in the same frame, and WaitForFixedUpdate after the next physics step.
            return s_frame > c.m_yieldFrame;
        }

        static void RunCoroutines()
        {
            foreach (var c in s_coroutines.ToArray())
            {
                if (c.m_done) continue;
                if (!Alive(c.m_owner)) { c.m_done = true; continue; }
                if (Ready(c)) Advance(c);
            }
            s_coroutines.RemoveAll(c => c.m_done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_invokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = s_time + time, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_invokes.RemoveAll(i => ReferenceEquals(i.Owner, owner) && i.Method == method);
        }

        static void RunInvokes()
        {
            foreach (var i in s_invokes.ToArray())
            {
                if (!s_invokes.Contains(i) || s_time < i.Due - 1e-6) continue;
                if (!Alive(i.Owner)) { s_invokes.Remove(i); continue; }
                if (i.Repeat > 0) i.Due += i.Repeat;
                else s_invokes.Remove(i);
                if (!Call(i.Owner, i.Method))
                    Debug.LogError("Trying to Invoke method: " + i.Owner.GetType().Name + "." + i.Method + " couldn't be called.");
            }
        }

        // ---------------------------------------------------------------- the frame

        static IEnumerable<MonoBehaviour> Behaviours(bool enabledOnly)
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in s_objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.m_components)
                {
                    var mb = c as MonoBehaviour;
                    if (mb != null && mb.m_awoken && (!enabledOnly || mb.enabled)) list.Add(mb);
                }
            }
            return list;
        }

        static void Each(string callback)
        {
            foreach (var mb in Behaviours(true))
                if (Alive(mb) && mb.m_started && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, callback);
        }

        static void Frame()
        {
            s_frame++;
            // In this stub, deltaTime is always the fixed FrameStep times timeScale, for example
            // 1/60 at scale 1 or 0 at scale 0. Unity measures the real length of each frame
            // instead.
            Time.deltaTime = FrameStep * Time.timeScale;
            s_time += Time.deltaTime;
            foreach (var go in s_objects.ToArray())
                foreach (var c in go.m_components.ToArray())
                {
                    var timed = c as ITimed;
                    if (timed != null) timed.Advance(Time.deltaTime);
                }
            CheckTriggers();
            foreach (var mb in Behaviours(true))
            {
                if (mb.m_started || !Alive(mb) || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                mb.m_started = true;
                Call(mb, "Start");
            }
            Each("Update");
            RunInvokes();
            RunCoroutines();
            Each("LateUpdate");
            s_draws = new List<Draw>();
            GUI.BeginFrame();
            Each("OnGUI");
            s_lastDraws = s_draws;
            foreach (var entry in s_destroyQueue.ToArray())
            {
                if (entry.Value > s_time + 1e-6) continue;
                s_destroyQueue.Remove(entry);
                DestroyNow(entry.Key);
            }
            if (s_pendingLoad != null)
            {
                string name = s_pendingLoad;
                var op = s_pendingOperation;
                s_pendingLoad = null;
                LoadScene(name);
                op.isDone = true;
            }
            Input.EndFrame();
        }

        internal static AsyncOperation RequestLoad(string name)
        {
            var op = new AsyncOperation();
            if (!s_scenes.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return op;
            }
            s_pendingLoad = name;
            s_pendingOperation = op;
            return op;
        }

        // ---------------------------------------------------------------- physics

        internal static IEnumerable<Collider> Colliders()
        {
            foreach (var go in s_objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.m_components)
                {
                    var col = c as Collider;
                    if (col != null && col.enabled) yield return col;
                }
            }
        }

        /// <summary>
        /// Trigger pairs: boxes that overlap, one a trigger, on different roots, one of which moves
        /// (has a CharacterController), as the engine needs a moving body for trigger events.
        /// </summary>
        static void CheckTriggers()
        {
            // Trigger callbacks run once per frame here, before Start and Update, and only for
            // overlapping bounds. Unity sends them from its fixed-timestep physics step, which may
            // run zero or several times in a frame, and tests the actual collider shapes.
            var all = Colliders().ToArray();
            var now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    Transform ra = a.transform.root, rb = b.transform.root;
                    if (ReferenceEquals(ra, rb)) continue;
                    if (ra.GetComponent<CharacterController>() == null && rb.GetComponent<CharacterController>() == null) continue;
                    if (!a.Bounds().Overlaps(b.Bounds())) continue;
                    now.Add(Tuple.Create(a, b));
                }
            foreach (var pair in now)
            {
                string callback = s_touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
                TriggerMessage(pair.Item1, pair.Item2, callback);
            }
            foreach (var pair in s_touching)
                if (!now.Contains(pair) && Alive(pair.Item1) && Alive(pair.Item2))
                    TriggerMessage(pair.Item1, pair.Item2, "OnTriggerExit");
            s_touching = now;
        }

        static void TriggerMessage(Collider a, Collider b, string callback)
        {
            if (Alive(a) && Alive(b)) Send(a.gameObject, callback, b, true, false);
            if (Alive(a) && Alive(b)) Send(b.gameObject, callback, a, true, false);
        }
    }

    internal interface ITimed { void Advance(float deltaTime); }

    public static class Time
    {
        public static float time { get { return (float)Engine.s_time; } }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> s_held = new Dictionary<string, float>();
        static readonly HashSet<string> s_down = new HashSet<string>();
        static readonly HashSet<string> s_up = new HashSet<string>();
        static readonly HashSet<string> s_keysUp = new HashSet<string>();
        static readonly HashSet<string> s_pressed = new HashSet<string>();
        static readonly HashSet<string> s_nextUp = new HashSet<string>();

        internal static void Clear()
        {
            s_held.Clear(); s_down.Clear(); s_up.Clear(); s_keysUp.Clear(); s_pressed.Clear(); s_nextUp.Clear();
        }

        internal static void Hold(string name, float value)
        {
            if (!s_held.ContainsKey(name)) s_down.Add(name);
            s_held[name] = value;
        }

        internal static void Release(string name)
        {
            if (s_held.Remove(name)) s_up.Add(name);
        }

        internal static void Press(string name)
        {
            Hold(name, 1f);
            s_pressed.Add(name);
        }

        internal static void KeyUp(string key) { s_keysUp.Add(key.ToLowerInvariant()); }

        /// <summary>One-frame edges clear; a pressed button goes up in the next frame.</summary>
        internal static void EndFrame()
        {
            s_down.Clear();
            s_up.Clear();
            s_keysUp.Clear();
            foreach (var name in s_pressed) Release(name);
            s_pressed.Clear();
        }

        public static float GetAxis(string name)
        {
            float v;
            // This stub returns the held value as given, with no smoothing toward it. An axis name
            // that was never held gives 0. Unity smooths keyboard axes and throws an
            // ArgumentException for an axis that is not set up.
            return s_held.TryGetValue(name, out v) ? v : 0f;
        }
        /// <summary>
        /// Here, a button name that is unknown gives false. Unity throws an ArgumentException for a
        /// button that is not set up in its input settings.
        /// </summary>
        public static bool GetButton(string name) { return s_held.ContainsKey(name); }
        public static bool GetButtonDown(string name) { return s_down.Contains(name); }
        public static bool GetButtonUp(string name) { return s_up.Contains(name); }
        public static bool GetKeyUp(string name) { return s_keysUp.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyUp(KeyCode key) { return GetKeyUp(key.ToString()); }

        public static string[] GetJoystickNames()
        {
            var names = new string[Engine.Pads];
            // The names are always fixed in this stub: "Pad 1" through "Pad N", with N taken from
            // Engine.Pads. Unity reports the names of the connected devices.
            for (int i = 0; i < names.Length; i++) names[i] = "Pad " + (i + 1);
            return names;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get { return Engine.LoadedSceneIndex; } }
        public static string loadedLevelName { get { return Engine.LoadedScene; } }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        /// <summary>
        /// The load finishes at the end of the frame in which it is requested, since Frame sets
        /// isDone right after LoadScene. Unity loads in the background across later frames. For a
        /// scene that is not registered, the returned operation never completes.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name); }
        /// <summary>
        /// This stub only raises a flag that stops Run and Step before their next frame. Unity
        /// closes the player and ignores the call in the editor.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// Screen.width and Screen.height are writable fields in this stub. In Unity they are
        /// read-only properties.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static bool showCursor = true;
        /// <summary>
        /// This stub changes the size at once and ignores the fullscreen argument. Unity applies
        /// the new resolution and fullscreen mode when the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Engine.Log("error: " + message); }
    }
}
