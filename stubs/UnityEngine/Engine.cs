// Stand-in for the Unity engine's player loop: lifecycle messages, coroutines, time, Instantiate/Destroy,
// scenes (built in code by the builders the start registers), Resources (JSON data files), Input, Camera,
// Application, Debug and Handheld. One call of StandIn.Frame() runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>What the start and the tests drive: scenes, frames and the player's input.</summary>
    public static class StandIn
    {
        public static void RegisterScene(string name, Action build) => Engine.builders[name] = build;
        public static void LoadScene(string name) => Engine.LoadNow(name);
        public static string ActiveScene => Engine.activeScene;
        public static void Frame() => Engine.Frame();
        public static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }
        public static void PressKey(KeyCode key) => Input.pendingKeys.Add(key);
        public static void Tap(float x, float z) { Input.pendingTap = true; Input.mousePosition = new Vector3(x, z, 0); }
        public static bool QuitRequested { get; internal set; }
        public static GameObject NewUIObject(string name)
        {
            var g = new GameObject(name, true);
            g.AddInternal(typeof(RectTransform));
            return g;
        }
    }

    internal static class Engine
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string activeScene, pendingScene;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static readonly List<ScriptableObject> assets = new List<ScriptableObject>();
        static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static readonly List<GameObject> pendingRefresh = new List<GameObject>();
        static int suspend;

        internal static void Register(GameObject g) => objects.Add(g);
        internal static IEnumerable<GameObject> ActiveObjects() => objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList();
        internal static IEnumerable<T> ActiveComponents<T>()
            => ActiveObjects().SelectMany(g => g.components.ToArray()).Where(c => !c.destroyed).OfType<T>();

        // ---- messages ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var found)) return found;
            MethodInfo m = null;
            for (var t = type; t != null && t != typeof(Object) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
            return methods[(type, name, argc)] = m;
        }

        internal static void Call(Object target, string name, params object[] args)
        {
            var m = FindMethod(target.GetType(), name, args.Length);
            if (m == null) return;
            try
            {
                var r = m.Invoke(target, args);
                if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, null);
            }
            catch (TargetInvocationException ex) { LogException(ex.InnerException ?? ex); }
        }

        internal static void LogException(Exception ex) => Console.Error.WriteLine("Exception: " + ex);

        internal static void SendMessageTo(GameObject go, string message, object arg)
        {
            foreach (var c in go.components.ToArray()) if (!c.destroyed) Call(c, message, arg);
        }

        // ---- activation ----
        internal static void Refresh(GameObject g)
        {
            if (suspend > 0) { pendingRefresh.Add(g); return; }
            RefreshTree(g);
        }

        static void RefreshTree(GameObject g)
        {
            if (g.destroyed) return;
            foreach (var c in g.components.ToArray())
            {
                if (c.destroyed) continue;
                if (g.activeInHierarchy && !c.awoken) { c.awoken = true; Call(c, "Awake"); }
                if (c is Behaviour b)
                {
                    bool should = !c.destroyed && g.activeInHierarchy && b.enabled && c.awoken;
                    if (should && !c.enabledCalled) { c.enabledCalled = true; Call(c, "OnEnable"); }
                    else if (!should && c.enabledCalled) { c.enabledCalled = false; Call(c, "OnDisable"); }
                }
                if (!g.activeInHierarchy && c is MonoBehaviour mb) StopAll(mb);
            }
            foreach (var child in g.transform.children.ToArray()) RefreshTree(child.gameObject);
        }

        static void Resume()
        {
            if (--suspend > 0) return;
            var list = pendingRefresh.Distinct().ToList();
            pendingRefresh.Clear();
            foreach (var g in list) RefreshTree(g);
        }

        // ---- the frame ----
        static readonly HashSet<Component> started = new HashSet<Component>();

        internal static void Frame()
        {
            // Each frame advances time by a fixed step of one over targetFrameRate, or 1/60 when
            // it is unset, instead of by real elapsed time; at a targetFrameRate of 30 every frame
            // adds about 0.033 s.
            float dt = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
            Time.frameCount++;
            Time.unscaledDeltaTime = dt;
            Time.unscaledTime += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();

            var live = Live().ToList();
            foreach (var c in live)
                if (c.enabledCalled && !c.destroyed && started.Add(c)) Call(c, "Start");
            Physics.Simulate();
            foreach (var c in live) if (c.enabledCalled && !c.destroyed && started.Contains(c)) Call(c, "Update");
            foreach (var mb in Live().OfType<MonoBehaviour>().Where(m => m.coroutines.Count > 0).ToList())
                foreach (var co in mb.coroutines.ToArray())
                {
                    if (mb.gameObject.activeInHierarchy) Step(mb, co);
                    if (co.done || co.stopped) mb.coroutines.Remove(co);
                }
            foreach (var c in Live().ToList()) if (c.enabledCalled && !c.destroyed && started.Contains(c)) Call(c, "LateUpdate");

            foreach (var d in destroys.ToList())
                if (d.time <= Time.time) { destroys.Remove(d); DestroyNow(d.obj); }
            Input.EndFrame();
            if (pendingScene != null) LoadNow(pendingScene);
        }

        static IEnumerable<Component> Live() => objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).ToList();

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (!mb.gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { methodName = name };
            co.stack.Push(routine);
            mb.coroutines.Add(co);
            Step(mb, co);
            return co;
        }

        static void StopAll(MonoBehaviour mb) { foreach (var co in mb.coroutines) co.stopped = true; mb.coroutines.Clear(); }

        static void Step(MonoBehaviour mb, Coroutine co)
        {
            while (!co.stopped && !co.done)
            {
                if (co.waitFor != null && !co.waitFor.done && !co.waitFor.stopped) return;
                if (Time.frameCount < co.resumeFrame || Time.time < co.waitUntil || Time.unscaledTime < co.waitUntilRealtime) return;
                co.waitFor = null;
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { LogException(ex); co.done = true; return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds w: co.waitUntil = Time.time + w.seconds; break;
                    case WaitForSecondsRealtime w: co.waitUntilRealtime = Time.unscaledTime + w.seconds; break;
                    case Coroutine c: co.waitFor = c; break;
                    case IEnumerator e: co.stack.Push(e); continue;
                }
                // Any other yielded value, whether null or an AsyncOperation, resumes the
                // coroutine on the next frame, whereas Unity would wait for an AsyncOperation to
                // finish.
                co.resumeFrame = Time.frameCount + 1;
                return;
            }
        }

        // ---- destroy ----
        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            destroys.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            switch (obj)
            {
                case GameObject g:
                    foreach (var child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
                    foreach (var c in g.components.ToArray()) DestroyComponent(c);
                    g.destroyed = true;
                    g.transform.parentTransform?.children.Remove(g.transform);
                    objects.Remove(g);
                    break;
                case Transform t: DestroyNow(t.gameObject); break;
                case Component c: DestroyComponent(c); c.go.components.Remove(c); break;
                // A ScriptableObject or other asset is only marked destroyed here; no OnDisable or
                // OnDestroy is sent to it, unlike Unity.
                default: obj.destroyed = true; break;
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c.enabledCalled) { c.enabledCalled = false; Call(c, "OnDisable"); }
            if (c is MonoBehaviour mb) StopAll(mb);
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
            started.Remove(c);
        }

        // ---- instantiate ----
        internal static T Instantiate<T>(T original, Transform parent, (Vector3 pos, Quaternion rot)? at) where T : Object
        {
            var src = original is Component oc ? oc.gameObject : original as GameObject;
            // Only a GameObject or a Component can be cloned; Unity's Instantiate also copies a
            // ScriptableObject or other asset, which throws here instead.
            if (src == null) throw new NotSupportedException("Instantiate of " + typeof(T));
            suspend++;
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(src, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from) CopyFields(from, pair.Value, map);
            root.name = src.name + "(Clone)";
            if (parent != null) root.transform.SetParent(parent, false);
            if (at.HasValue) { root.transform.position = at.Value.pos; root.transform.rotation = at.Value.rot; }
            pendingRefresh.Add(root);
            Resume();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, true) { tag = src.tag, layer = src.layer, isStatic = src.isStatic };
            map[src] = dst;
            if (!src.activeSelf) dst.SetActive(false);
            foreach (var c in src.components.Where(c => !c.destroyed)) map[c] = dst.AddInternal(c.GetType());
            foreach (var child in src.transform.children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.parentTransform = dst.transform;
                dst.transform.children.Add(cc.transform);
            }
            return dst;
        }

        static bool Serialized(FieldInfo f)
            => !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
               && SerializableType(f.FieldType);

        static bool SerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            return t.IsClass && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
                   && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (Serialized(f)) yield return f;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(from.GetType())) f.SetValue(to, CloneValue(f.GetValue(from), map));
        }

        static object CloneValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CloneValue(a.GetValue(i), map), i);
                    return arr;
                case IList list:
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in list) copy.Add(CloneValue(item, map));
                    return copy;
            }
            if (v.GetType().IsValueType) return v;
            var clone = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, clone, map);
            if (v is UnityEngine.Events.UnityEvent e) e.CopyListeners((UnityEngine.Events.UnityEvent)clone, map);
            return clone;
        }

        // ---- scenes ----
        internal static void LoadNow(string name)
        {
            pendingScene = null;
            // A name that was never registered throws here, while Unity logs an error and loads
            // nothing.
            if (!builders.TryGetValue(name, out var build)) throw new ArgumentException("Scene '" + name + "' is not registered");
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            objects = new List<GameObject>();
            destroys.Clear();
            started.Clear();
            activeScene = name;
            Time.levelLoadTime = Time.time;
            suspend++;
            build();
            pendingRefresh.AddRange(objects.Where(g => g.transform.parent == null));
            Resume();
        }

        // ---- assets ----
        internal static ScriptableObject CreateAsset(Type type, JsonElement? data)
        {
            var a = (ScriptableObject)Activator.CreateInstance(type, true);
            a.name = type.Name;
            if (data.HasValue) Fill(a, data.Value);
            assets.Add(a);
            Call(a, "Awake");
            Call(a, "OnEnable");
            return a;
        }

        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        internal static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue(path, out var found)) return found;
            var file = Path.Combine(ResourcesRoot, path + ".json");
            if (!File.Exists(file)) return null;
            using var doc = JsonDocument.Parse(File.ReadAllText(file));
            var asset = CreateAsset(type, doc.RootElement.Clone());
            asset.name = Path.GetFileName(path);
            return loaded[path] = asset;
        }

        static void Fill(object target, JsonElement data)
        {
            foreach (var p in data.EnumerateObject())
            {
                FieldInfo f = null;
                for (var t = target.GetType(); t != null && f == null; t = t.BaseType)
                    f = t.GetField(p.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f == null) throw new InvalidDataException(target.GetType().Name + " has no field " + p.Name);
                f.SetValue(target, Convert(p.Value, f.FieldType));
            }
        }

        static object Convert(JsonElement e, Type t)
        {
            if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return e.GetString();
            if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt32());
            if (t == typeof(bool)) return e.GetBoolean();
            if (t.IsPrimitive) return System.Convert.ChangeType(e.GetDouble(), t);
            if (t.IsArray)
            {
                var items = e.EnumerateArray().Select(x => Convert(x, t.GetElementType())).ToArray();
                var arr = Array.CreateInstance(t.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) arr.SetValue(items[i], i);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var x in e.EnumerateArray()) list.Add(Convert(x, t.GetGenericArguments()[0]));
                return list;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(t))
                return e.ValueKind == JsonValueKind.String ? Load(e.GetString(), t) : CreateAsset(t, e);
            if (typeof(Object).IsAssignableFrom(t))
            {
                // Art (a sprite, a clip...) named by the data is a blank placeholder of that name.
                if (e.ValueKind != JsonValueKind.String) return null;
                var art = (Object)Activator.CreateInstance(t, true);
                art.name = e.GetString();
                return art;
            }
            var obj = Activator.CreateInstance(t, true);
            Fill(obj, e);
            return obj;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        internal static float levelLoadTime;
        public static float timeSinceLevelLoad => time - levelLoadTime;
    }

    public static class Resources
    {
        /// <summary>
        /// This reads a JSON file named path plus ".json" under the Resources folder beside the
        /// program, not a built asset, and caches the result by path, so later loads of that path
        /// give the same object.
        /// </summary>
        public static T Load<T>(string path) where T : Object => (T)Engine.Load(path, typeof(T));
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(Engine.ResourcesRoot, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*.json").OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load<T>(path + "/" + Path.GetFileNameWithoutExtension(f))).ToArray();
        }
        /// <summary>
        /// This gives assets and components but never a GameObject or a placeholder made from data,
        /// whereas Unity's FindObjectsOfTypeAll&lt;GameObject&gt; lists every GameObject.
        /// </summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
            => Engine.assets.Where(a => !a.destroyed).OfType<T>()
                .Concat(Engine.objects.Where(g => !g.destroyed).SelectMany(g => g.components).Where(c => !c.destroyed).OfType<T>())
                .ToArray();
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static bool pendingTap;
        static bool tapDown;
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// Only button 0 is ever down, and only in the frame right after StandIn.Tap; any other
        /// button always reads false.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && tapDown;

        internal static void BeginFrame()
        {
            keysDown.UnionWith(pendingKeys); pendingKeys.Clear();
            tapDown = pendingTap; pendingTap = false;
        }
        internal static void EndFrame() { keysDown.Clear(); tapDown = false; }
    }

    /// <summary>A top-down view of the play field: a screen point (x, y) is the field point (x, 0, y).</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// This falls back to any active camera when none is tagged MainCamera, and a disabled
        /// camera counts, while Unity's Camera.main gives null unless an enabled camera carries
        /// that tag.
        /// </summary>
        public static Camera main => Engine.ActiveComponents<Camera>().FirstOrDefault(c => c.tag == "MainCamera")
                                     ?? Engine.ActiveComponents<Camera>().FirstOrDefault();
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, 0, position.y);
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);
        /// <summary>
        /// This only prints and sets StandIn.QuitRequested, so the program keeps running, unlike a
        /// Unity player, which would close.
        /// </summary>
        public static void Quit() { Console.WriteLine("[Quit]"); StandIn.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// This draws nothing, whereas in Unity the ray shows in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("[Vibrate]");
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        /// <summary>
        /// The scene loads at the end of the current frame, as with LoadScene, and the returned
        /// AsyncOperation has no isDone, progress or allowSceneActivation, unlike Unity's.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) { Engine.pendingScene = sceneName; return new AsyncOperation(); }
    }
}

namespace UnityEngine
{
    public class AsyncOperation { }
}
