// Stand-in for the Unity engine's player loop and scene manager. The host registers scene
// builders and prefabs, then steps frames; components get Awake, OnEnable, Start, Update and
// OnApplicationQuit by name, as Unity calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal class SceneData
    {
        public string name;
        public bool loaded = true;
    }

    public static class Engine
    {
        public static TextWriter Out = Console.Out;
        public const float FrameTime = 1f / 60f;

        internal static readonly SceneData DontDestroyScene = new SceneData { name = "DontDestroyOnLoad" };
        private static List<GameObject> _objects = new List<GameObject>();
        private static List<SceneData> _scenes = new List<SceneData>();
        private static SceneData _activeScene;
        private static SceneData _building;
        private static int _suspend;
        private static Dictionary<string, Action> _sceneBuilders = new Dictionary<string, Action>();
        private static Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
        private static List<(string name, LoadSceneMode mode, bool unload, AsyncOperation op)> _sceneOps = new List<(string, LoadSceneMode, bool, AsyncOperation)>();
        private static List<Action> _nextFrame = new List<Action>();
        private static List<Coroutine> _coroutines = new List<Coroutine>();
        private static List<(MonoBehaviour target, string method, float time)> _invokes = new List<(MonoBehaviour, string, float)>();
        private static List<Object> _destroyQueue = new List<Object>();
        private static HashSet<Component> _awoken = new HashSet<Component>();
        private static HashSet<Component> _enabledCalled = new HashSet<Component>();
        private static HashSet<Component> _started = new HashSet<Component>();

        public static int Frame { get; private set; }
        public static bool QuitRequested { get; internal set; }

        internal static bool Suspended { get { return _suspend > 0; } }
        internal static SceneData SceneForNewObjects { get { return _building ?? _activeScene; } }
        internal static SceneData ActiveScene { get { return _activeScene; } set { _activeScene = value; } }

        internal static void Track(GameObject go)
        {
            _objects.Add(go);
        }

        /// <summary>
        /// Active objects of the loaded scenes, in creation order.
        /// </summary>
        internal static IEnumerable<GameObject> LiveObjects()
        {
            return _objects.Where(go => go.IsLive).ToList();
        }

        internal static void Print(string text)
        {
            Out.WriteLine(text);
            Out.Flush();
        }

        #region Host

        public static void RegisterScene(string name, Action builder)
        {
            _sceneBuilders[name] = builder;
        }

        public static void RegisterPrefab(string path, GameObject prefab)
        {
            _prefabs[path] = prefab;
        }

        internal static GameObject Prefab(string path)
        {
            GameObject prefab;
            return _prefabs.TryGetValue(path, out prefab) ? prefab : null;
        }

        /// <summary>
        /// Runs an action at the start of the next frame (answers from the device side).
        /// </summary>
        public static void NextFrame(Action action)
        {
            _nextFrame.Add(action);
        }

        public static IEnumerable<GameObject> LoadedRoots()
        {
            return _objects.Where(go => go._scene != null && go._scene.loaded && go.transform.parent == null).ToList();
        }

        public static IEnumerable<string> LoadedSceneNames()
        {
            return _scenes.Select(s => s.name).ToList();
        }

        /// <summary>
        /// Forgets every object, scene, registration and timer: a new start of the program.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in LiveObjects())
            {
                Call(go, "OnApplicationQuit", null);
            }
            foreach (GameObject go in _objects.ToList())
            {
                go._destroyed = true;
                go._components.ForEach(c => c._destroyed = true);
            }
            _objects = new List<GameObject>();
            _scenes = new List<SceneData>();
            _activeScene = null;
            _building = null;
            _suspend = 0;
            _sceneBuilders.Clear();
            _prefabs.Clear();
            _sceneOps.Clear();
            _nextFrame.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _destroyQueue.Clear();
            _awoken.Clear();
            _enabledCalled.Clear();
            _started.Clear();
            Frame = 0;
            QuitRequested = false;
            Time.Reset();
            Input.Clear();
            PlayerPrefs.Unload();
            Physics2D.Clear();
            Application.platform = RuntimePlatform.Android;
            AndroidSide.RewardResult = "Finished";
            Purchasing.StoreStandIn.Paying = false;
            Social.Active = new SocialPlatforms.Local();
            GoogleMobileAds.Api.RewardBasedVideoAd.Clear();
            Facebook.Unity.FB.Clear();
        }

        #endregion

        #region Frame

        /// <summary>
        /// Each frame sends only Start and Update, and simulates 2D physics once with the frame's
        /// delta time; Unity also sends FixedUpdate, stepping physics at its own fixed timestep,
        /// and LateUpdate after every Update.
        /// </summary>
        public static void Step()
        {
            Frame++;
            Time.Advance(FrameTime);

            var ops = _sceneOps.ToList();
            _sceneOps.Clear();
            foreach (var op in ops)
            {
                if (op.unload)
                {
                    UnloadScene(op.name);
                }
                else
                {
                    LoadSceneNow(op.name, op.mode);
                }
                if (op.op != null)
                {
                    op.op.isDone = true;
                }
            }

            var actions = _nextFrame.ToList();
            _nextFrame.Clear();
            actions.ForEach(a => a());

            var behaviours = LiveObjects().SelectMany(go => go._components.OfType<Behaviour>()).ToList();
            foreach (Behaviour b in behaviours.Where(b => !_started.Contains(b)).ToList())
            {
                if (IsRunning(b) && _started.Add(b))
                {
                    Call(b, "Start", null);
                }
            }
            Physics2D.Simulate(Time.deltaTime);
            foreach (Behaviour b in behaviours)
            {
                if (IsRunning(b) && _started.Contains(b))
                {
                    Call(b, "Update", null);
                }
            }

            RunCoroutines();
            RunInvokes();
            Input.Clear();
            foreach (Object obj in _destroyQueue.ToList())
            {
                DestroyNow(obj);
            }
            _destroyQueue.Clear();
        }

        private static bool IsRunning(Behaviour b)
        {
            return !b._destroyed && b.enabled && b.gameObject.IsLive;
        }

        #endregion

        #region Lifecycle

        internal static void Wake(Component c)
        {
            if (_awoken.Add(c))
            {
                Call(c, "Awake", null);
            }
            if (c is Behaviour b && b.enabled && !c._destroyed && c.gameObject.IsLive && _enabledCalled.Add(c))
            {
                Call(c, "OnEnable", null);
            }
        }

        internal static void Activate(GameObject go)
        {
            if (!go.IsLive)
            {
                return;
            }
            foreach (Transform t in go.transform.SelfAndDescendants())
            {
                foreach (Component c in t.gameObject._components.ToList())
                {
                    if (t.gameObject.IsLive)
                    {
                        Wake(c);
                    }
                }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            if (!go.IsLive)
            {
                return;
            }
            foreach (Transform t in go.transform.SelfAndDescendants())
            {
                if (!t.gameObject.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in t.gameObject._components.ToList())
                {
                    if (_enabledCalled.Remove(c))
                    {
                        Call(c, "OnDisable", null);
                    }
                }
            }
        }

        internal static void SetEnabledState(Behaviour b, bool enabled)
        {
            if (enabled)
            {
                Wake(b);
            }
            else if (_enabledCalled.Remove(b))
            {
                Call(b, "OnDisable", null);
            }
        }

        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Finds a method by name as Unity does: private ones too, the most derived class first.
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo found;
            if (_methods.TryGetValue((type, name), out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            }
            _methods[(type, name)] = found;
            return found;
        }

        internal static bool Call(Component c, string name, object arg)
        {
            MethodInfo method = FindMethod(c.GetType(), name);
            if (method == null || c._destroyed)
            {
                return false;
            }
            object result;
            try
            {
                result = method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
                return true;
            }
            if (result is IEnumerator routine && c is MonoBehaviour mb)
            {
                StartCoroutine(mb, routine);
            }
            return true;
        }

        /// <summary>
        /// Calls the method on every component of the object that has it; true when one had it.
        /// </summary>
        internal static bool Call(GameObject go, string name, object arg)
        {
            bool received = false;
            foreach (Component c in go._components.ToList())
            {
                received |= Call(c, name, arg);
            }
            return received;
        }

        #endregion

        #region Coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { _owner = owner, _routine = routine };
            Advance(co);
            if (!co._done)
            {
                _coroutines.Add(co);
            }
            return co;
        }

        private static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co._routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
                more = false;
            }
            if (!more)
            {
                co._done = true;
                return;
            }
            co._waitFor = co._routine.Current;
            co._yieldFrame = Frame;
            if (co._waitFor is WaitForSeconds wait)
            {
                co._resumeTime = Time.time + wait._seconds;
            }
        }

        private static bool Ready(Coroutine co)
        {
            switch (co._waitFor)
            {
                case WaitForSeconds _: return Time.time >= co._resumeTime - 0.00001f;
                case Coroutine other: return other._done;
                case AsyncOperation op: return op.isDone;
                // Any other yielded value, a yielded IEnumerator included, just waits one frame;
                // Unity runs a yielded IEnumerator as a nested coroutine and waits for it to
                // finish.
                default: return Frame > co._yieldFrame;
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in _coroutines.ToList())
            {
                if (co._owner._destroyed || !co._owner.gameObject.activeInHierarchy)
                {
                    _coroutines.Remove(co);
                    continue;
                }
                if (!co._done && Ready(co))
                {
                    Advance(co);
                }
                if (co._done)
                {
                    _coroutines.Remove(co);
                }
            }
        }

        internal static void Invoke(MonoBehaviour target, string method, float delay)
        {
            _invokes.Add((target, method, Time.time + delay));
        }

        private static void RunInvokes()
        {
            foreach (var invoke in _invokes.Where(i => Time.time >= i.time - 0.00001f).ToList())
            {
                _invokes.Remove(invoke);
                Call(invoke.target, invoke.method, null);
            }
        }

        #endregion

        #region Destroy and Instantiate

        internal static void QueueDestroy(Object obj)
        {
            if (!(obj is null))
            {
                _destroyQueue.Add(obj);
            }
        }

        /// <summary>
        /// No OnDestroy message is sent for a destroyed object or component, only OnDisable; Unity
        /// sends OnDestroy to the scripts being destroyed.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj._destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                Deactivate(go);
                go.transform.parent?._children.Remove(go.transform);
                foreach (Transform t in go.transform.SelfAndDescendants().ToList())
                {
                    t.gameObject._destroyed = true;
                    t.gameObject._components.ForEach(c => c._destroyed = true);
                    _objects.Remove(t.gameObject);
                }
            }
            else if (obj is Component c)
            {
                if (_enabledCalled.Remove(c))
                {
                    Call(c, "OnDisable", null);
                }
                c._destroyed = true;
                c.gameObject._components.Remove(c);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        /// <summary>
        /// Clones the hierarchy: new components, public and [SerializeField] fields copied, with
        /// references into the cloned hierarchy pointed at the clones.
        /// </summary>
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            _suspend++;
            GameObject copy;
            try
            {
                copy = CloneTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
                if (parent != null)
                {
                    copy.transform.SetParent(parent, false);
                }
                else
                {
                    copy.SetScene(_building ?? _activeScene);
                }
            }
            finally
            {
                _suspend--;
            }
            Activate(copy);
            return original is GameObject ? copy : map[original];
        }

        /// <summary>
        /// Only the name, tag, active flag, local position and local scale are carried over for
        /// each object; Unity's Instantiate clones the rotation, the layer and the rest as well.
        /// </summary>
        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy._activeSelf = source._activeSelf;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source._components.Where(c => !(c is Transform)))
            {
                map[c] = copy.AddComponent(c.GetType());
            }
            foreach (Transform child in source.transform._children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Readonly fields are copied too when they are public or marked; Unity leaves
                    // static, const and readonly fields out of serialization.
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField));
                    if (serialized && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        /// <summary>
        /// Values other than engine objects, arrays and generic lists, such as a dictionary or an
        /// instance of a plain class, are passed on by reference, so the original and the clone
        /// share them; Unity does not serialize dictionaries and gives a clone its own copy of a
        /// serializable class field.
        /// </summary>
        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }

        #endregion

        #region Scenes

        internal static void QueueSceneOp(string name, LoadSceneMode mode, bool unload, AsyncOperation op)
        {
            _sceneOps.Add((name, mode, unload, op));
        }

        internal static SceneData FindScene(string name)
        {
            return _scenes.FirstOrDefault(s => s.name == name);
        }

        private static void LoadSceneNow(string name, LoadSceneMode mode)
        {
            Action builder;
            if (!_sceneBuilders.TryGetValue(name, out builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneData scene in _scenes.ToList())
                {
                    UnloadScene(scene.name);
                }
            }
            var data = new SceneData { name = name };
            _scenes.Add(data);
            if (mode == LoadSceneMode.Single || _activeScene == null)
            {
                _activeScene = data;
            }
            _building = data;
            _suspend++;
            try
            {
                builder();
            }
            finally
            {
                _suspend--;
                _building = null;
            }
            foreach (GameObject root in Roots(data))
            {
                Activate(root);
            }
        }

        private static void UnloadScene(string name)
        {
            SceneData scene = FindScene(name);
            if (scene == null)
            {
                return;
            }
            foreach (GameObject root in Roots(scene))
            {
                DestroyNow(root);
            }
            scene.loaded = false;
            _scenes.Remove(scene);
            if (_activeScene == scene)
            {
                _activeScene = _scenes.FirstOrDefault();
            }
        }

        internal static GameObject[] Roots(SceneData scene)
        {
            return _objects.Where(go => go._scene == scene && go.transform.parent == null).ToArray();
        }

        #endregion
    }

}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        private readonly SceneData _data;
        private readonly string _name;

        internal Scene(SceneData data)
        {
            _data = data;
            _name = data?.name;
        }

        internal SceneData Data { get { return _data; } }
        public string name { get { return _name; } }
        public bool isLoaded { get { return _data != null && _data.loaded; } }

        public GameObject[] GetRootGameObjects()
        {
            return _data == null ? new GameObject[0] : Engine.Roots(_data);
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene(Engine.ActiveScene);
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!scene.isLoaded)
            {
                Debug.LogError("SceneManager.SetActiveScene failed; scene '" + scene.name + "' is not loaded");
                return false;
            }
            Engine.ActiveScene = scene.Data;
            return true;
        }

        public static Scene GetSceneByName(string name)
        {
            return new Scene(Engine.FindScene(name));
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.QueueSceneOp(sceneName, mode, false, null);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            Engine.QueueSceneOp(sceneName, mode, false, op);
            return op;
        }

        /// <summary>
        /// Even the only loaded scene is unloaded here, which leaves no active scene; Unity refuses
        /// to unload the last loaded scene.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            Engine.QueueSceneOp(sceneName, LoadSceneMode.Additive, true, op);
            return op;
        }
    }
}
