// Stand-in for the Unity engine: the player loop. The public members of Engine are the stand-in's
// own API, not Unity's: register scenes, start, run frames, make prefabs, set the input, reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        internal class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        class SceneEntry
        {
            public string name;
            public Action build;
        }

        const float FrameTime = 0.02f, Epsilon = 1e-4f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<SceneEntry> scenes = new List<SceneEntry>();
        static readonly List<Action> pendingLoads = new List<Action>();
        static readonly HashSet<Assembly> gameAssemblies = new HashSet<Assembly>();
        static readonly Dictionary<GameObject, PointerEventData> pointers = new Dictionary<GameObject, PointerEventData>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> messages = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static readonly Type[] baseTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(object) };

        internal static readonly Scene DontDestroyScene = new Scene(-1, "DontDestroyOnLoad", -1);
        internal static Scene activeScene;
        static Scene? buildingScene;
        static int building, sceneHandles;
        static float fixedAccumulator;
        internal static bool inFixedStep;

        /// <summary>Every line that Debug printed since the last Reset.</summary>
        public static readonly List<string> Log = new List<string>();
        public static bool QuitRequested { get; internal set; }
        public static int FrameCount { get; private set; }

        internal static Scene SceneForNewObjects { get { return buildingScene ?? activeScene; } }

        // ---- the stand-in's own API ----

        /// <summary>Registers a scene in build order with the code that builds its objects.</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes.Add(new SceneEntry { name = name, build = build });
        }

        /// <summary>Starts the player at the named scene (the first registered one when null) and runs a frame.</summary>
        public static void Play(string sceneName = null)
        {
            SceneManager.LoadScene(sceneName ?? scenes[0].name);
            Frame();
        }

        /// <summary>Runs frames for the given seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++)
                Frame();
        }

        /// <summary>A GameObject kept out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.prefab = true;
            return go;
        }

        public static void SetMouse(float x, float y, bool down)
        {
            Input.mousePos = new Vector3(x, y, 0);
            Input.mouseDown = down;
        }

        /// <summary>The key is released in the next frame.</summary>
        public static void KeyUp(KeyCode key)
        {
            Input.keysUp.Add(key);
        }

        /// <summary>A pointer goes down on the object's pointer handlers, moving by delta each frame.</summary>
        public static void PointerDown(GameObject go, Vector2 delta)
        {
            PointerEventData data;
            if (!pointers.TryGetValue(go, out data))
                pointers[go] = data = new PointerEventData();
            data.position = Input.mousePosition;
            data.delta = delta;
            foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>())
                h.OnPointerDown(data);
        }

        public static void PointerUp(GameObject go)
        {
            PointerEventData data;
            if (!pointers.TryGetValue(go, out data))
                data = new PointerEventData();
            pointers.Remove(go);
            foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>())
                h.OnPointerUp(data);
        }

        /// <summary>The scene object of that name, an active one first.</summary>
        public static GameObject Find(string name)
        {
            GameObject inactive = null;
            foreach (GameObject go in objects)
                if (!go.destroyed && !go.IsPrefab && go.name == name)
                {
                    if (go.activeInHierarchy)
                        return go;
                    inactive = inactive ?? go;
                }
            return inactive;
        }

        /// <summary>The scene's objects, roots in order, each followed by its children.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.IsPrefab && go.transform.parent == null)
                    foreach (GameObject g in Tree(go))
                        yield return g;
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in Tree(child.gameObject))
                    yield return g;
        }

        /// <summary>A fresh start of the player, as a domain reload gives: no objects, time at zero,
        /// PlayerPrefs read again from their file, and the static fields of the game's scripts cleared.
        /// Registered scenes stay.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                    c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            loading.Clear();
            destroyQueue.Clear();
            pendingLoads.Clear();
            pointers.Clear();
            Physics.overlaps.Clear();
            Resources.cache.Clear();
            activeScene = default(Scene);
            FrameCount = 0;
            fixedAccumulator = 0;
            Time.Reset();
            Input.Reset();
            QualitySettings.level = QualitySettings.DefaultLevel;
            PlayerPrefs.values = null;
            Log.Clear();
            QuitRequested = false;
            foreach (Assembly a in gameAssemblies)
                foreach (Type t in a.GetTypes())
                    if (!t.ContainsGenericParameters)
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            if (!f.IsLiteral && !f.IsInitOnly)
                                f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        }

        /// <summary>One frame: scene loads, Start, fixed steps, Update, invokes, coroutines, destroys.</summary>
        public static void Frame()
        {
            FrameCount++;
            Action[] loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (Action load in loads)
                load();
            foreach (AsyncOperation op in loading.ToArray())
                op.Advance();

            Time.frameDelta = FrameTime * Time.timeScale;
            Time.now += Time.frameDelta;
            foreach (Behaviour b in behaviours.ToArray())
                if (b.onEnabled && !b.started && !b.destroyed)
                {
                    b.started = true;
                    Send(b, "Start");
                }

            fixedAccumulator += Time.frameDelta;
            while (fixedAccumulator >= FrameTime - Epsilon)
            {
                fixedAccumulator -= FrameTime;
                inFixedStep = true;
                Each("FixedUpdate");
                Physics.Step();
                inFixedStep = false;
            }
            Each("Update");

            foreach (PendingInvoke i in invokes.ToArray())
                if (i.time <= Time.now + Epsilon)
                {
                    invokes.Remove(i);
                    if (i.owner.destroyed || !i.owner.go.IsLive)
                        continue;
                    MethodInfo m = FindMessage(i.owner.GetType(), i.method, 0);
                    if (m == null)
                        Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                    else
                        Call(i.owner, m);
                }

            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done)
                    continue;
                if (c.owner.destroyed || !c.owner.go.IsLive)
                    c.done = true;
                else if (c.waitFor != null ? c.waitFor.done : FrameCount >= c.resumeFrame && c.resumeTime <= Time.now + Epsilon)
                    Step(c);
            }
            coroutines.RemoveAll(c => c.done);

            foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
                if (d.Value <= Time.now + Epsilon)
                {
                    destroyQueue.Remove(d);
                    DestroyNow(d.Key);
                }
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            Input.keysUp.Clear();
        }

        // ---- inside the engine ----

        static void Each(string message)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (b.onEnabled && b.started && !b.destroyed)
                {
                    MethodInfo m = FindMessage(b.GetType(), message, 0);
                    if (m != null)
                        Call(b, m);
                }
        }

        /// <summary>The message as the most-derived class declares it, private ones included.</summary>
        internal static MethodInfo FindMessage(Type type, string name, int parameterCount)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo found;
            if (messages.TryGetValue(key, out found))
                return found;
            for (Type t = type; found == null && Array.IndexOf(baseTypes, t) < 0; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameterCount);
            return messages[key] = found;
        }

        internal static void Send(Object target, string message, params object[] args)
        {
            MethodInfo m = FindMessage(target.GetType(), message, args.Length);
            if (m != null)
                Call(target, m, args);
        }

        /// <summary>Calls a script; what it throws is logged and the player goes on, as in Unity.</summary>
        internal static object Call(object target, MethodInfo m, params object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
                c.done = true;
            if (c.done)
                return;
            object y = c.routine.Current;
            c.resumeFrame = FrameCount + 1;
            c.resumeTime = 0;
            c.waitFor = null;
            // Any other yielded value, including WaitForEndOfFrame and WaitForFixedUpdate, resumes
            // on the next frame here, unlike Unity, which resumes WaitForEndOfFrame at the end of
            // the current frame and WaitForFixedUpdate after the next fixed step.
            if (y is WaitForSeconds)
                c.resumeTime = Time.now + ((WaitForSeconds)y).seconds;
            else if (y is Coroutine)
                c.waitFor = (Coroutine)y;
            else if (y is IEnumerator)
                c.waitFor = c.owner.StartCoroutine((IEnumerator)y);
        }

        internal static void Added(Component c)
        {
            if (c.GetType().Assembly != typeof(Engine).Assembly)
                gameAssemblies.Add(c.GetType().Assembly);
            Behaviour b = c as Behaviour;
            if (b != null)
            {
                behaviours.Add(b);
                if (building == 0)
                    Wake(b);
            }
        }

        internal static void Building(bool begin)
        {
            building += begin ? 1 : -1;
        }

        internal static void ActivationChanged(GameObject go, bool was)
        {
            if (was == go.activeInHierarchy || building > 0 || go.IsPrefab)
                return;
            if (was)
            {
                Deactivate(go);
                StopInactive();
            }
            else
                Activate(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (building > 0 || !b.go.IsLive)
                return;
            if (b.enabled)
                Wake(b);
            else if (b.onEnabled)
            {
                b.onEnabled = false;
                Send(b, "OnDisable");
            }
        }

        /// <summary>Awake and OnEnable, component by component, for an object that became active, then its children.</summary>
        internal static void Activate(GameObject go)
        {
            if (building > 0 || !go.IsLive)
                return;
            foreach (Component c in go.components.ToArray())
                if (c is Behaviour)
                    Wake((Behaviour)c);
            foreach (Transform child in go.transform.children.ToArray())
                Activate(child.gameObject);
        }

        static void Wake(Behaviour b)
        {
            if (b.destroyed || !b.go.IsLive)
                return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && !b.onEnabled && !b.destroyed && b.go.IsLive)
            {
                b.onEnabled = true;
                Send(b, "OnEnable");
            }
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.onEnabled)
                {
                    b.onEnabled = false;
                    Send(b, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                Deactivate(child.gameObject);
        }

        /// <summary>An object's coroutines and invokes stop when it is deactivated or destroyed.</summary>
        static void StopInactive()
        {
            foreach (Coroutine c in coroutines)
                if (c.owner.destroyed || !c.owner.go.IsLive)
                    c.done = true;
            invokes.RemoveAll(i => i.owner.destroyed || !i.owner.go.IsLive);
        }

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            foreach (GameObject go in objects.ToArray())
                if (go.IsLive)
                    foreach (Component c in go.components.ToArray())
                        if (c is T && !c.destroyed)
                            yield return (T)c;
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, t > 0 ? Time.now + t : float.MinValue));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null)
            {
                if (go.IsLive)
                    Deactivate(go);
                DestroyTree(go);
                if (go.transform.parent != null)
                    go.transform.parent.children.Remove(go.transform);
            }
            else if (c != null)
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.onEnabled)
                {
                    b.onEnabled = false;
                    Send(b, "OnDisable");
                }
                if (b != null && b.awoken)
                    Send(b, "OnDestroy");
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else
                obj.destroyed = true;
            StopInactive();
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
                DestroyTree(child.gameObject);
            foreach (Component c in go.components)
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.awoken)
                    Send(b, "OnDestroy");
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        internal static void RequestLoad(string name, LoadSceneMode mode)
        {
            int index = scenes.FindIndex(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase));
            if (index < 0)
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            else
                RequestLoad(index, mode);
        }

        internal static void RequestLoad(int index, LoadSceneMode mode)
        {
            if (index < 0 || index >= scenes.Count)
                Debug.LogError("Cannot load scene: Invalid scene index " + index);
            else
                pendingLoads.Add(() => LoadNow(index, mode));
        }

        internal static AsyncOperation LoadAsync(string name)
        {
            int index = scenes.FindIndex(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase));
            AsyncOperation op = new AsyncOperation();
            if (index < 0)
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            else
            {
                op.onDone = () => LoadNow(index, LoadSceneMode.Single);
                loading.Add(op);
            }
            return op;
        }

        /// <summary>Single destroys every object that DontDestroyOnLoad did not keep, then builds the scene
        /// and wakes its objects; Additive builds it beside.</summary>
        static void LoadNow(int index, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (GameObject go in objects.ToArray())
                    if (!go.destroyed && go.transform.parent == null && !go.prefab && go.sceneValue.handle != DontDestroyScene.handle)
                        DestroyNow(go);
            Scene scene = new Scene(++sceneHandles, scenes[index].name, index);
            if (mode == LoadSceneMode.Single)
                activeScene = scene;
            buildingScene = scene;
            building++;
            try
            {
                scenes[index].build();
            }
            finally
            {
                building--;
                buildingScene = null;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && go.sceneValue.handle == scene.handle)
                    Activate(go);
        }
    }
}
