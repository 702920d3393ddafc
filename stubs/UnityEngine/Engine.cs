// Part of the Unity stand-in, and the one class that is not Unity API: the player loop and the
// driver. Start prepares a run (and, like Unity entering play mode, resets the game's statics),
// AddScene registers what loading a scene builds, Frame runs one frame of a fixed step, Seconds
// runs frames for a span of time, and World prints the active world objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>
        /// Every frame here advances time by exactly this step, unlike Unity, where each frame's
        /// length follows the real time it took.
        /// </summary>
        public const float FrameTime = 0.02f;

        internal static string s_DataFolder = ".";
        internal static string s_ActiveScene = "";
        internal static double s_LevelLoadTime;
        internal static string[] s_Layers = new string[32];
        internal static List<(int, int)> s_IgnoredLayerPairs = new List<(int, int)>();
        internal static readonly List<string> s_Errors = new List<string>();
        internal static readonly List<Action> s_FixedHooks = new List<Action>();
        internal static readonly List<Action> s_UpdateHooks = new List<Action>();
        internal static readonly List<Action> s_EndFrameHooks = new List<Action>();
        internal static readonly List<Func<GameObject, string>> s_Describers = new List<Func<GameObject, string>>();
        internal static readonly List<Action> s_Resets = new List<Action>();

        static readonly List<GameObject> s_Roots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> s_PendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<(Object, double)> s_Destroys = new List<(Object, double)>();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        static string s_PendingScene;
        static bool s_InFrame;

        class InvokeEntry { public MonoBehaviour owner; public string method; public double at; public float rate; }

        /// <summary>Where log lines go; standard output unless a driver sets another writer.</summary>
        public static TextWriter Output { get; set; } = Console.Out;
        /// <summary>Errors and exceptions logged since Start.</summary>
        public static IReadOnlyList<string> Errors => s_Errors;
        public static string ActiveScene => s_ActiveScene;

        public static void Start(string dataFolder, string persistentDataPath, int width, int height)
        {
            foreach (GameObject go in s_Roots.ToArray()) go.m_Destroyed = true;
            s_Roots.Clear(); s_Behaviours.Clear(); s_PendingStart.Clear(); s_Coroutines.Clear();
            s_Invokes.Clear(); s_Destroys.Clear(); s_Scenes.Clear(); s_Errors.Clear();
            s_FixedHooks.Clear(); s_UpdateHooks.Clear(); s_EndFrameHooks.Clear();
            s_PendingScene = null; s_ActiveScene = ""; s_InFrame = false;
            foreach (Action reset in s_Resets) reset();
            Time.s_Time = Time.s_Unscaled = Time.s_FixedTime = 0; Time.frameCount = 0; Time.timeScale = 1;
            // Random is reseeded with the same fixed value on every Start, so runs repeat, whereas
            // Unity starts from a different seed on each run.
            Random.InitState(12345);
            s_DataFolder = dataFolder;
            Application.s_PersistentDataPath = persistentDataPath;
            Application.isQuitting = false;
            Directory.CreateDirectory(persistentDataPath);
            Screen.width = width; Screen.height = height;
            PlayerPrefs.Reset(); Resources.Reset(); SceneManager.Reset();
            LoadProjectSettings(Path.Combine(dataFolder, "ProjectSettings.json"));
            ResetGameStatics();
            StartStandIns();
        }

        static void LoadProjectSettings(string file)
        {
            s_Layers = new string[32];
            s_Layers[0] = "Default"; s_Layers[1] = "TransparentFX"; s_Layers[2] = "Ignore Raycast"; s_Layers[4] = "Water"; s_Layers[5] = "UI";
            s_IgnoredLayerPairs.Clear();
            if (!File.Exists(file)) return;
            using var doc = JsonDocument.Parse(File.ReadAllText(file));
            if (doc.RootElement.TryGetProperty("layers", out var layers))
                foreach (JsonProperty p in layers.EnumerateObject()) s_Layers[int.Parse(p.Name)] = p.Value.GetString();
            if (doc.RootElement.TryGetProperty("ignoreCollisions", out var pairs))
                foreach (JsonElement pair in pairs.EnumerateArray())
                    s_IgnoredLayerPairs.Add((LayerMask.NameToLayer(pair[0].GetString()), LayerMask.NameToLayer(pair[1].GetString())));
        }

        static Dictionary<FieldInfo, object> s_StaticStart;

        // Unity reloads the scripting domain when play starts: the game's statics begin anew. The
        // first Start records their first values; each later Start puts those back.
        static void ResetGameStatics()
        {
            if (s_StaticStart != null)
            {
                foreach (var pair in s_StaticStart) pair.Key.SetValue(null, pair.Value);
                return;
            }
            try { Assembly.Load("Game"); } catch (Exception) { }
            Assembly stubs = typeof(Engine).Assembly;
            var types = new List<Type>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic || a.GetName().Name != "Game") continue;
                foreach (Type t in a.GetTypes())
                {
                    if (!t.IsGenericTypeDefinition) types.Add(t);
                    for (Type b = t.BaseType; b != null; b = b.BaseType)
                        if (b.IsConstructedGenericType && !b.ContainsGenericParameters && !types.Contains(b)) types.Add(b);
                }
            }
            s_StaticStart = new Dictionary<FieldInfo, object>();
            // A type whose initializer fails (it would fail in Unity too) is left out.
            foreach (Type t in types)
                try
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) s_StaticStart[f] = f.GetValue(null);
                }
                catch (Exception) { }
        }

        public static void AddScene(string name, Action build) { s_Scenes[name] = build; }

        public static void LoadScene(string name) => RequestScene(name);

        internal static void RequestScene(string name)
        {
            if (s_InFrame) s_PendingScene = name;
            else LoadSceneNow(name);
        }

        static void LoadSceneNow(string name)
        {
            foreach (GameObject go in s_Roots.ToArray())
                if (!go.m_DontDestroy) go.DestroyNow();
            s_ActiveScene = name;
            s_LevelLoadTime = Time.s_Time;
            Write("Scene", "Load " + name);
            if (!s_Scenes.TryGetValue(name, out var build)) { Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings"); return; }
            build();
            SceneManager.RaiseLoaded(name);
        }

        /// <summary>One frame: fixed steps, Start, Update, coroutines, Invokes, tweens, LateUpdate,
        /// end-of-frame coroutines, destroys, then a requested scene load.</summary>
        public static void Frame()
        {
            s_InFrame = true;
            Time.frameCount++;
            Time.s_Unscaled += FrameTime;
            Time.s_Time += FrameTime * Time.timeScale;
            // Fixed steps run until fixed time catches up with scaled time, with no cap on how
            // many run in one frame, unlike Unity, which limits the catch-up through
            // Time.maximumDeltaTime.
            while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-9)
            {
                Time.s_FixedTime += Time.fixedDeltaTime;
                Time.s_InFixed = true;
                foreach (Action hook in s_FixedHooks.ToArray()) Guard(hook);
                Broadcast("FixedUpdate");
                Time.s_InFixed = false;
            }
            RunStarts();
            Broadcast("Update");
            // Scripts made during Update start before the end of the frame, and update from the next.
            RunStarts();
            RunCoroutines(false);
            RunInvokes();
            foreach (Action hook in s_UpdateHooks.ToArray()) Guard(hook);
            Broadcast("LateUpdate");
            RunCoroutines(true);
            ProcessDestroys();
            s_InFrame = false;
            foreach (Action hook in s_EndFrameHooks.ToArray()) Guard(hook);
            if (s_PendingScene != null)
            {
                string scene = s_PendingScene;
                s_PendingScene = null;
                LoadSceneNow(scene);
            }
        }

        /// <summary>Runs frames until the given span of unscaled time has passed.</summary>
        public static void Seconds(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds / FrameTime - 1e-4f);
            for (int i = 0; i < frames; i++) Frame();
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled) CallMessage(mb, message, null);
        }

        static void RunStarts()
        {
            while (s_PendingStart.Count > 0)
            {
                var batch = s_PendingStart.ToArray();
                s_PendingStart.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb.m_StartQueued = false;
                    if (mb.m_Started || mb.m_Destroyed || !mb.isActiveAndEnabled) continue;
                    mb.m_Started = true;
                    CallMessage(mb, "Start", null);
                }
            }
        }

        internal static void Write(string kind, object message) => Output.WriteLine($"[{kind}] {message}");

        internal static void AddRoot(GameObject go) { if (!s_Roots.Contains(go)) s_Roots.Add(go); }
        internal static void RemoveRoot(GameObject go) => s_Roots.Remove(go);

        internal static IEnumerable<GameObject> AllGameObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject root in s_Roots.ToArray()) Collect(root.transform, list);
            return list;
        }
        static void Collect(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform c in t.m_Children) Collect(c, list);
        }

        internal static IEnumerable<Type> RequiredComponents(Type type) =>
            type.GetCustomAttributes<RequireComponent>(true).Select(r => r.m_Type0);

        internal static void InitSerializedDefaults(Component c) => Serialization.InitDefaults(c);

        // --- messages -------------------------------------------------------------------------

        static MethodInfo FindMethod(Type type, string name)
        {
            if (s_Methods.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return s_Methods[(type, name)] = m;
        }

        internal static object CallMessage(MonoBehaviour mb, string name, object arg, bool wantResult = false)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return null;
            object result;
            try
            {
                var ps = m.GetParameters();
                result = m.Invoke(mb, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            // Any message that returns an enumerator is run as a coroutine here, Update and
            // LateUpdate included, whereas Unity accepts coroutines only for some messages such as
            // Start and reports an error for a coroutine Update.
            if (!wantResult && result is IEnumerator routine) StartCoroutine(mb, routine, null);
            return result;
        }

        // Sends a message to every awake, enabled script on the object (the stand-in's physics
        // messages).
        internal static void SendToScripts(GameObject go, string name, object arg)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && mb.m_Awoken && mb.isActiveAndEnabled) CallMessage(mb, name, arg);
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.m_Awoken || mb.m_Destroyed) return;
            mb.m_Awoken = true;
            s_Behaviours.Add(mb);
            CallMessage(mb, "Awake", null);
            if (mb.m_Enabled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) Enable(mb);
        }

        static void Enable(MonoBehaviour mb)
        {
            CallMessage(mb, "OnEnable", null);
            if (!mb.m_Started && !mb.m_StartQueued) { mb.m_StartQueued = true; s_PendingStart.Add(mb); }
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_Destroyed || !go.activeInHierarchy) continue;
                if (!mb.m_Awoken) Awaken(mb);
                else if (mb.m_Enabled) Enable(mb);
            }
            foreach (Transform t in go.transform.m_Children.ToArray())
                if (t.gameObject.m_Active) Activate(t.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && mb.m_Awoken && mb.m_Enabled && !mb.m_Destroyed)
                {
                    StopCoroutines(mb, x => true);
                    CallMessage(mb, "OnDisable", null);
                }
            foreach (Transform t in go.transform.m_Children.ToArray())
                if (t.gameObject.m_Active) Deactivate(t.gameObject);
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (!(b is MonoBehaviour mb)) return;
            if (!value) { if (mb.m_Awoken) CallMessage(mb, "OnDisable", null); }
            else if (!mb.m_Awoken) Awaken(mb);
            else Enable(mb);
        }

        internal static void DestroyComponent(Component c, bool single)
        {
            if (c.m_Destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (single && mb.m_Awoken && mb.isActiveAndEnabled) CallMessage(mb, "OnDisable", null);
                StopCoroutines(mb, x => true);
                CancelInvoke(mb, null);
                if (mb.m_Awoken) CallMessage(mb, "OnDestroy", null);
                s_Behaviours.Remove(mb);
            }
            c.m_Destroyed = true;
            if (single) c.m_GameObject.m_Components.Remove(c);
        }

        internal static void ScheduleDestroy(Object obj, float t) => s_Destroys.Add((obj, Time.s_Time + t));

        static void ProcessDestroys()
        {
            foreach (var (obj, at) in s_Destroys.ToArray())
            {
                if (at > Time.s_Time + 1e-9) continue;
                s_Destroys.Remove((obj, at));
                if (!Object.IsNull(obj)) obj.DestroyNow();
            }
        }

        // --- coroutines and Invoke ------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = owner, m_Root = routine, m_MethodName = methodName };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.m_Done)
            {
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (c.m_Done) return;
                if (!more)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
                c.m_Wait = y;
                c.m_Frame = Time.frameCount;
                if (y is WaitForSeconds w) c.m_ResumeAt = Time.s_Time + w.m_Seconds;
                return;
            }
        }

        static void Finish(Coroutine c) { c.m_Done = true; s_Coroutines.Remove(c); }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done) continue;
                bool later = c.m_Frame < Time.frameCount;
                bool ready = c.m_Wait switch
                {
                    WaitForEndOfFrame _ => endOfFrame,
                    _ when endOfFrame => false,
                    WaitForSeconds _ => later && Time.s_Time >= c.m_ResumeAt - 1e-9,
                    Coroutine other => other.m_Done,
                    _ => later,
                };
                if (ready) Step(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (c.m_Owner == (object)owner && match(c)) Finish(c);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.s_Time + time, rate = rate });

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            s_Invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));


        static void RunInvokes()
        {
            foreach (InvokeEntry i in s_Invokes.ToArray())
            {
                if (i.owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
                if (Time.s_Time < i.at - 1e-9 || !s_Invokes.Contains(i)) continue;
                if (i.rate > 0) i.at += i.rate; else s_Invokes.Remove(i);
                CallMessage(i.owner, i.method, null);
            }
        }

        // --- read-outs ------------------------------------------------------------------------

        /// <summary>The active world objects (everything outside the "UIRoot" canvas), one a line,
        /// indented by depth, with position and what the renderers show.</summary>
        public static string World()
        {
            var sb = new StringBuilder();
            foreach (GameObject root in s_Roots.ToArray())
                if (root.activeInHierarchy && root.m_Tag != "UIRoot") DescribeWorld(root, 0, sb);
            return sb.ToString();
        }

        // A root always prints; a child prints only where a describer has something to say of it.
        static void DescribeWorld(GameObject go, int depth, StringBuilder sb)
        {
            var sbLine = new StringBuilder();
            foreach (var describe in s_Describers)
            {
                string s = describe(go);
                if (!string.IsNullOrEmpty(s)) sbLine.Append(' ').Append(s);
            }
            bool show = depth == 0 || sbLine.Length > 0;
            if (show)
            {
                Vector3 p = go.transform.position;
                sb.Append(new string(' ', depth * 2)).Append(go.name).Append($" ({p.x:F2}, {p.y:F2})").Append(sbLine).AppendLine();
            }
            foreach (Transform t in go.transform.m_Children.ToArray())
                if (t.gameObject.activeInHierarchy && t.gameObject.m_Tag != "UIRoot") DescribeWorld(t.gameObject, show ? depth + 1 : depth, sb);
        }
    }
}
