// The stand-in's own host: it plays the engine's part. It keeps the scene's objects, runs their
// life cycle and frame loop, sets input and screen size, loads scenes by name and clears all
// state between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class InvokeCall
        {
            public readonly string method;
            public float due;
            public readonly float repeat;
            public InvokeCall(string method, float due, float repeat) { this.method = method; this.due = due; this.repeat = repeat; }
        }

        private static readonly List<GameObject> scene = new List<GameObject>();
        private static readonly List<KeyValuePair<float, Object>> pendingDestroy = new List<KeyValuePair<float, Object>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();

        /// <summary>Builders run when a scene of that name loads; tests and the start fill it.</summary>
        public static readonly Dictionary<string, Action> SceneBuilders = new Dictionary<string, Action>();

        internal static void Register(GameObject go) { scene.Add(go); }

        internal static IEnumerable<GameObject> SceneObjects() { return scene.Where(g => !g.destroyed).ToArray(); }

        #region Frame loop

        /// <summary>Runs frames of the given length (seconds of real time each).</summary>
        public static void Step(int frames = 1, float frameLength = 1f / 30f)
        {
            for (int i = 0; i < frames; i++)
            {
                Time.BeginFrame(frameLength);
                foreach (AsyncOperation op in pendingLoads.ToArray())
                {
                    // A scene load finishes on the next frame, or waits while its activation is held back.
                    if (!op.allowSceneActivation) { op.held = true; continue; }
                    pendingLoads.Remove(op);
                    if (op.sceneName != null) EndScene(op.sceneName);
                    op.isDone = true;
                }
                List<MonoBehaviour> live = LiveBehaviours();
                foreach (MonoBehaviour mb in live)
                    if (!mb.started && Runs(mb)) { mb.started = true; Call(mb, "Start", null); }
                // FixedUpdate runs exactly once per stepped frame here, whatever the frame length.
                // Unity instead runs it zero or more times per frame, once for each fixed timestep
                // that has passed.
                foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.started && Runs(mb)) Call(mb, "FixedUpdate", null);
                foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.started && Runs(mb)) Call(mb, "Update", null);
                RunInvokes();
                RunCoroutines(false);
                foreach (MonoBehaviour mb in LiveBehaviours()) if (mb.started && Runs(mb)) Call(mb, "LateUpdate", null);
                RunCoroutines(true);
                foreach (var pair in pendingDestroy.ToArray())
                    if (Time.time >= pair.Key) { pendingDestroy.Remove(pair); DestroyNow(pair.Value); }
                Input.EndFrame();
            }
        }

        private static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        private static List<MonoBehaviour> LiveBehaviours(bool inactiveToo = false)
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in scene.ToArray())
                if (!go.destroyed && (inactiveToo || go.activeInHierarchy))
                    foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb && mb.awoken) list.Add(mb);
            return list;
        }

        /// <summary>Invoke fires on inactive objects and disabled behaviours too, as the engine's does.</summary>
        private static void RunInvokes()
        {
            foreach (MonoBehaviour mb in LiveBehaviours(true))
                foreach (InvokeCall call in mb.invokes.ToArray())
                {
                    if (call.due > Time.time || mb.destroyed) continue;
                    if (call.repeat > 0f) call.due += call.repeat; else mb.invokes.Remove(call);
                    Call(mb, call.method, null);
                }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
                foreach (Coroutine co in mb.coroutines.ToArray())
                    if (!mb.destroyed && co.Ready(endOfFrame)) co.Step();
        }

        #endregion

        #region Messages

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
            methods[key] = found;
            return found;
        }

        /// <summary>Calls a message method by name; an IEnumerator result runs as a coroutine.</summary>
        internal static bool Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            object result;
            try
            {
                result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (result is IEnumerator routine) mb.StartCoroutine(routine);
            return true;
        }

        /// <summary>Sends a message such as OnTriggerEnter to every script of an object, as the engine would.</summary>
        public static void Send(GameObject target, string message, object arg = null)
        {
            target.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        #endregion

        #region Life cycle

        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable", null);
        }

        internal static List<KeyValuePair<GameObject, bool>> ActiveStates(GameObject root)
        {
            var list = new List<KeyValuePair<GameObject, bool>>();
            Collect(root, list);
            return list;
        }

        private static void Collect(GameObject go, List<KeyValuePair<GameObject, bool>> list)
        {
            list.Add(new KeyValuePair<GameObject, bool>(go, go.activeInHierarchy));
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, list);
        }

        internal static void ApplyActiveChanges(List<KeyValuePair<GameObject, bool>> before)
        {
            foreach (var pair in before)
            {
                GameObject go = pair.Key;
                bool now = go.activeInHierarchy;
                if (now == pair.Value || go.destroyed) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                    if (now) Activate(mb);
                    else
                    {
                        foreach (Coroutine co in mb.coroutines.ToArray()) co.Stop();
                        if (mb.enabled && mb.awoken) Call(mb, "OnDisable", null);
                    }
                }
            }
        }

        internal static void DestroyLater(Object obj, float t) { pendingDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                bool wasActive = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray()) DestroyComponent(c, wasActive);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                scene.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) return;
                DestroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        private static void DestroyComponent(Component c, bool wasActive)
        {
            if (c is MonoBehaviour mb)
            {
                foreach (Coroutine co in mb.coroutines.ToArray()) co.Stop();
                mb.invokes.Clear();
                if (wasActive && mb.enabled && mb.awoken) Call(mb, "OnDisable", null);
                if (mb.awoken) Call(mb, "OnDestroy", null);
            }
            c.destroyed = true;
        }

        #endregion

        #region Instantiate

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original is GameObject go) return CloneTree(go, position, rotation);
            if (original is Component c)
            {
                GameObject copy = CloneTree(c.gameObject, position, rotation);
                return copy.GetComponent(c.GetType());
            }
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            return original.ShallowCopy();
        }

        private static GameObject CloneTree(GameObject original, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyObject(original, null, map);
            root.name = original.name + "(Clone)";
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            foreach (Object copy in map.Values) if (copy is Component c && !(c is Transform)) Remap(c, map);
            if (root.activeInHierarchy)
                foreach (var pair in ActiveStates(root))
                    if (pair.Value) foreach (Component c in pair.Key.components.ToArray()) Activate(c);
            return root;
        }

        private static GameObject CopyObject(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name);
            go.activeState = original.activeState;
            go.layer = original.layer;
            go.tag = original.tag;
            map[original] = go;
            Transform t = go.transform, o = original.transform;
            map[o] = t;
            if (parent != null) { t.parentTransform = parent; parent.children.Add(t); }
            t.localPosition = o.localPosition;
            t.localRotation = o.localRotation;
            t.localScale = o.localScale;
            foreach (Component c in original.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)c.ShallowCopy();
                copy.gameObject = go;
                copy.destroyed = false;
                if (copy is MonoBehaviour mb) ResetBehaviour(mb);
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in o.children.ToArray()) CopyObject(child.gameObject, t, map);
            return go;
        }

        private static void ResetBehaviour(MonoBehaviour mb)
        {
            mb.awoken = false;
            mb.started = false;
            typeof(MonoBehaviour).GetField("coroutines", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mb, new List<Coroutine>());
            typeof(MonoBehaviour).GetField("invokes", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mb, new List<InvokeCall>());
        }

        /// <summary>Points a copied component's references into the copied tree, and copies its lists.</summary>
        private static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (value is Array array && !(value is string))
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (value is IList list && value.GetType().IsGenericType && !f.IsInitOnly)
                    {
                        var copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out Object m) ? m : e);
                        f.SetValue(c, copy);
                    }
                }
        }

        #endregion

        #region Scenes, input and reset

        /// <summary>Loads a scene by name: ends the current one and runs the scene's builder, if any.</summary>
        public static void LoadScene(string name) { Application.LoadLevel(name); }

        internal static void EndScene(string name)
        {
            foreach (GameObject go in scene.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            pendingDestroy.Clear();
            Application.loadedLevelName = name;
            Application.loadedLevel = Application.LevelIndex(name);
            Time.levelStart = Time.time;
            if (SceneBuilders.TryGetValue(name, out Action build)) build();
            foreach (MonoBehaviour mb in LiveBehaviours()) Call(mb, "OnLevelWasLoaded", Application.loadedLevel);
        }

        public static void SetKey(KeyCode key, bool down) { Input.SetKey(key, down); }
        public static void SetMouse(Vector3 position, int button = -1, bool down = false) { Input.SetMouse(position, button, down); }
        public static void SetTouches(params Touch[] touches) { Input.touches = touches; }
        public static void SetTilt(Vector3 acceleration) { Input.acceleration = acceleration; }
        public static void SetScreenSize(int width, int height) { Screen.width = width; Screen.height = height; }
        /// <summary>Lays the walkable areas of the navigation mesh; none means everywhere is walkable.</summary>
        public static void SetNavMesh(params Bounds[] walkable) { NavMesh.areas.Clear(); NavMesh.areas.AddRange(walkable); }

        /// <summary>Destroys every object and clears time, input and saved preferences.</summary>
        public static void Reset()
        {
            // A script's OnDestroy may create an object (a singleton asked for again); that goes too.
            for (int round = 0; round < 10 && scene.Count > 0; round++)
                foreach (GameObject go in scene.ToArray()) DestroyNow(go);
            scene.Clear();
            pendingDestroy.Clear();
            pendingLoads.Clear();
            SceneBuilders.Clear();
            Time.Reset();
            Input.Reset();
            NavMesh.areas.Clear();
            Screen.width = 1280;
            Screen.height = 720;
            Application.loadedLevelName = string.Empty;
            Application.loadedLevel = 0;
            PlayerPrefs.DeleteAll();
            AndroidActivity.Reset();
        }

        #endregion
    }
}
