// Stand-in for the Unity engine's player loop, scene manager and asset registry. It is what the
// host program (example/) calls to play the engine's part: register scene builders and prefabs,
// load a scene, run frames and deliver trigger events. Not a renderer and not a physics engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs one pass per frame over a flat list of scene objects: Start, FixedUpdate, a rigidbody
    /// step, Update, coroutines, then queued destroys and pending scene loads. Scripts receive
    /// messages by reflection on their own type, cached per type and method name.
    /// </summary>
    public static class Host
    {
        static readonly List<GameObject> sceneObjects = new List<GameObject>();
        static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static bool buildingAsset;
        static int frameCount;

        public static string activeScene { get; private set; } = "";

        /// <summary>True once Application.Quit has been called.</summary>
        public static bool quitRequested { get; internal set; }

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int startFrame;
        }

        public static void RegisterScene(string name, Action builder) => sceneBuilders[name] = builder;
        public static bool HasScene(string name) => sceneBuilders.ContainsKey(name);

        /// <summary>Builds a prefab (its components do not run) and registers it for Resources.Load.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            buildingAsset = true;
            try { resources[path] = build(); }
            finally { buildingAsset = false; }
        }

        internal static Object Load(string path) => resources.TryGetValue(path, out var o) ? o : null;

        /// <summary>Destroys every object (kept ones too) and forgets all running state.</summary>
        public static void Reset()
        {
            foreach (var go in sceneObjects.ToList()) MarkDestroyed(go);
            sceneObjects.Clear();
            kept.Clear();
            destroyQueue.Clear();
            routines.Clear();
            loads.Clear();
            activeScene = "";
            quitRequested = false;
            Time.time = 0;
            Screen.SetResolution(1920, 1080, true);
            Social.Active = null;
            GooglePlayGames.PlayGamesPlatform.Reset();
            Facebook.Unity.FB.IsInitialized = false;
            UnityEngine.Purchasing.UnityPurchasing.SetPaidForTest(false);
        }

        /// <summary>Loads a scene at once: every object not kept goes, then the scene's builder runs.</summary>
        public static void LoadScene(string name)
        {
            var build = Builder(name);
            foreach (var go in sceneObjects.ToList())
                if (!kept.Contains(go) && go.transform.parent == null) MarkDestroyed(go);
            sceneObjects.RemoveAll(g => g.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
            activeScene = name;
            build();
        }

        /// <summary>The builder of a scene; an unknown name is an error, as in Unity.</summary>
        static Action Builder(string name) => sceneBuilders.TryGetValue(name, out var build) ? build
            : throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            Builder(name);
            var op = new AsyncOperation(name);
            loads.Add(op);
            return op;
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !quitRequested; i++) Frame();
        }

        /// <summary>One frame: Start, FixedUpdate, the physics step, Update, coroutines, then destroys and scene activation.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.time += Time.deltaTime;
            StartPending();
            // FixedUpdate runs exactly once per frame here, with the frame's delta; Unity runs it
            // zero or more times on a fixed timestep.
            foreach (var b in Behaviours()) Call(b, "FixedUpdate");
            foreach (var body in Live().SelectMany(g => g.GetComponents<Rigidbody>()).ToList()) body.Step(Time.deltaTime);
            // LateUpdate, OnEnable, OnDisable and OnDestroy are never sent here, though Unity
            // sends all of them.
            foreach (var b in Behaviours()) Call(b, "Update");
            foreach (var r in routines.ToList()) Step(r);
            EndOfFrame();
        }

        /// <summary>Runs Start for every active script not yet started, as a frame does before input is handled.</summary>
        public static void StartPending()
        {
            foreach (var b in Behaviours())
            {
                if (b.started || b.destroyed) continue;
                b.started = true;
                if (Call(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
            }
        }

        static void EndOfFrame()
        {
            // A queued Transform is skipped silently here, while Unity refuses to destroy a
            // Transform and logs an error.
            foreach (var o in destroyQueue.ToList())
            {
                if (o is GameObject go) MarkDestroyed(go);
                else if (o is Transform) continue;
                else if (o is Component c)
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
                else o.destroyed = true;
            }
            destroyQueue.Clear();
            sceneObjects.RemoveAll(g => g.destroyed);
            routines.RemoveAll(r => r.owner.destroyed);
            foreach (var op in loads.ToList())
            {
                if (!op.allowSceneActivation) continue;
                loads.Remove(op);
                LoadScene(op.sceneName);
                op.Done();
            }
        }

        /// <summary>Sends OnTriggerEnter or OnTriggerExit to every script on the trigger's object.</summary>
        public static void SendTrigger(GameObject trigger, Collider other, bool enter)
        {
            // Here only enabled scripts on the trigger's own object get the message; Unity also
            // sends trigger messages to disabled scripts and to the other collider's object.
            foreach (var b in trigger.GetComponents<MonoBehaviour>().Where(b => b.enabled))
                Call(b, enter ? "OnTriggerEnter" : "OnTriggerExit", other);
        }

        /// <summary>Every object in the scene, active or not, oldest first.</summary>
        public static IEnumerable<GameObject> All() => sceneObjects.Where(g => !g.destroyed).ToList();

        /// <summary>Active objects in the scene, oldest first.</summary>
        public static IEnumerable<GameObject> Live() => All().Where(g => g.activeInHierarchy).ToList();

        static List<MonoBehaviour> Behaviours() =>
            Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken).ToList();

        internal static void Created(GameObject go)
        {
            if (buildingAsset) return;
            go.inScene = true;
            sceneObjects.Add(go);
        }

        internal static void Awake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            Call(c, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            foreach (var c in go.components.ToList()) Awake(c);
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) AwakeTree(child.gameObject);
        }

        internal static void Destroy(Object obj)
        {
            if (!(obj is null) && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        internal static void Keep(Object target)
        {
            // A child object gets its root kept here; Unity ignores DontDestroyOnLoad on a
            // non-root object and logs a warning.
            var go = target is Component c ? c.gameObject : target as GameObject;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            kept.Add(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            kept.Remove(go);
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children.ToList()) MarkDestroyed(child.gameObject);
            if (go.transform.parent != null && !go.transform.parent.destroyed) go.transform.parent.children.Remove(go.transform);
        }

        static object Call(Object target, string method, params object[] args)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, method), out var m))
            {
                m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    args.Select(a => a is Collider ? typeof(Collider) : a.GetType()).ToArray(), null);
                methods[(type, method)] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body, startFrame = frameCount };
            routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            if (!routines.Contains(r) || r.startFrame == frameCount) return;
            if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); return; }
            var waiting = r.body.Current;
            // Only WWW and AsyncOperation hold a coroutine back here, so any other yielded value,
            // such as WaitForSeconds or another Coroutine, resumes it next frame; Unity waits on
            // those.
            if (waiting is WWW www && !www.isDone) return;
            if (waiting is AsyncOperation op && !op.isDone) return;
            Advance(r);
        }

        static void Advance(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more) routines.Remove(r);
        }

        internal static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied here; Unity also accepts a component and returns the
            // matching component of the copy.
            if (!(original is GameObject source)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject copy;
            buildingAsset = true;
            try { copy = CloneTree(source, map); }
            finally { buildingAsset = false; }
            copy.name = source.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>().Where(c => !(c is Transform))) Remap(c, map);
            Enter(copy);
            if (copy.activeSelf) AwakeTree(copy);
            return copy;
        }

        static void Enter(GameObject go)
        {
            go.inScene = true;
            sceneObjects.Add(go);
            foreach (var child in go.transform.children) Enter(child.gameObject);
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.tag = source.tag;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            if (source.transform is RectTransform from && copy.transform is RectTransform to)
            {
                to.sizeDelta = from.sizeDelta;
                to.pivot = from.pivot;
                to.anchoredPosition = from.anchoredPosition;
            }
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone leaves lists and other non-array references shared with the
                // original, whereas Unity gives the copy its own serialized lists.
                var clone = (Component)c.ShallowCopy();
                clone.gameObject = copy;
                clone.awoken = false;
                if (clone is MonoBehaviour b) b.started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform);
                childCopy.transform.localPosition = child.localPosition;
                childCopy.transform.localRotation = child.localRotation;
            }
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                    else if (value is Array array)
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                }
            }
        }
    }
}
