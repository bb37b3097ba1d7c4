// Stand-in for the Unity player loop: the host side (not Unity's API) that registers scenes and
// prefabs, runs frames and calls the scripts' Awake, OnEnable, Start, Update, LateUpdate, OnDisable and
// OnDestroy, Invokes and coroutines; also Instantiate, Destroy and scene loading. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int steppedFrame;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due, repeat;
        }

        internal static readonly List<GameObject> world = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();
        static readonly List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static int hold, buildingAsset;

        public static string sceneName = string.Empty;
        public static bool quitRequested;

        public static void AddScene(string name, Action builder) { scenes[name] = builder; }

        /// <summary>The builder returns the prefab's root; it is built once, as an asset outside every scene.</summary>
        public static void AddPrefab(string path, Func<GameObject> builder) { prefabs[path] = builder; }

        /// <summary>Every object gone, PlayerPrefs and time cleared.</summary>
        public static void Reset()
        {
            foreach (GameObject go in world) MarkDestroyed(go);
            world.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            assets.Clear();
            pendingLoads.Clear();
            PlayerPrefs.DeleteAll();
            Time.Reset();
            sceneName = string.Empty;
            quitRequested = false;
        }

        /// <summary>Frames of 1/30 s for the given game time.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds * 30));
            for (int i = 0; i < frames; i++) Step(1f / 30);
        }

        /// <summary>One frame.</summary>
        public static void Step(float seconds)
        {
            Time.Advance(seconds);
            while (pendingLoads.Count > 0)
            {
                KeyValuePair<string, bool> load = pendingLoads[0];
                pendingLoads.RemoveAt(0);
                Build(load.Key, load.Value);
            }
            foreach (MonoBehaviour mb in Running(false))
            {
                if (mb.started || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                CallByName(mb, "Start");
            }
            foreach (MonoBehaviour mb in Running(true)) CallByName(mb, "Update");
            foreach (Invocation inv in invokes.ToList())
            {
                if (inv.due > Time.time || !invokes.Contains(inv)) continue;
                if (inv.repeat < 0) invokes.Remove(inv);
                else inv.due += Mathf.Max(inv.repeat, 0.0001f);
                if (!inv.owner.destroyed) CallByName(inv.owner, inv.method);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.steppedFrame == Time.frameCount || c.resumeAt > Time.time || !coroutines.Contains(c)) continue;
                Advance(c);
            }
            foreach (MonoBehaviour mb in Running(true)) CallByName(mb, "LateUpdate");
            foreach (KeyValuePair<Object, float> d in destroys.ToList())
            {
                if (d.Value > Time.time) continue;
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
        }

        static List<MonoBehaviour> Running(bool startedOnly)
        {
            return world.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(mb => mb.enabledValue && (!startedOnly || mb.started)).ToList();
        }

        internal static IEnumerable<T> Live<T>()
        {
            return world.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>());
        }

        internal static void Register(GameObject go)
        {
            if (buildingAsset > 0) go.asset = true;
            else world.Add(go);
        }

        internal static void LoadScene(string name, bool additive)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
            pendingLoads.Add(new KeyValuePair<string, bool>(name, additive));
        }

        static void Build(string name, bool additive)
        {
            if (!additive)
            {
                foreach (GameObject go in world.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(go);
                sceneName = name;
            }
            hold++;
            try { scenes[name](); }
            finally { hold--; }
            foreach (GameObject go in world.Where(g => g.transform.parent == null).ToList()) Enable(go);
        }

        internal static GameObject Prefab(string path)
        {
            if (assets.TryGetValue(path, out GameObject asset)) return asset;
            if (!prefabs.TryGetValue(path, out Func<GameObject> builder)) return null;
            buildingAsset++;
            try { return assets[path] = builder(); }
            finally { buildingAsset--; }
        }

        // ---- lifecycle ----

        internal static void Enable(GameObject go)
        {
            if (hold > 0 || go.asset || go.destroyed || !go.activeInHierarchy) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    CallByName(mb, "Awake");
                }
                if (mb.enabledValue && !mb.isOn && go.activeInHierarchy && !mb.destroyed)
                {
                    mb.isOn = true;
                    CallByName(mb, "OnEnable");
                }
            }
            foreach (Transform child in go.transform.children.ToList()) Enable(child.gameObject);
        }

        internal static void Disable(GameObject go)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) TurnOff(mb);
            foreach (Transform child in go.transform.children.ToList()) Disable(child.gameObject);
        }

        internal static void TurnOff(MonoBehaviour mb)
        {
            // Coroutines end here whenever a component is turned off, including by setting enabled
            // to false. Unity stops coroutines when the object is deactivated or destroyed, but
            // keeps running them when only the MonoBehaviour is disabled.
            coroutines.RemoveAll(c => c.owner == mb);
            if (!mb.isOn) return;
            mb.isOn = false;
            CallByName(mb, "OnDisable");
        }

        internal static void Destroy(Object o, float delay)
        {
            if (o is null || o.destroyed) return;
            destroys.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                // Destroying a Transform component here takes it out of the component list like
                // any other component. Unity refuses to destroy a Transform and logs an error
                // instead.
                Component c = (Component)o;
                if (c is MonoBehaviour mb)
                {
                    TurnOff(mb);
                    if (mb.awoken) CallByName(mb, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            Disable(go);
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList()) CallByName(mb, "OnDestroy");
            go.transform.SetParent(null, false);
            MarkDestroyed(go);
            world.Remove(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time, repeat = repeat });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.steppedFrame = Time.frameCount;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            // Only WaitForSeconds delays the routine. Any other yielded value, including a nested
            // IEnumerator, a Coroutine or another YieldInstruction, resumes it on the next frame,
            // whereas Unity waits for a yielded coroutine to finish.
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
        }

        // ---- reflection ----

        internal static MethodInfo FindMethod(Type type, string name, bool preferArgument)
        {
            string key = type.FullName + "." + name + preferArgument;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo[] candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
                found = candidates.FirstOrDefault(m => m.GetParameters().Length == (preferArgument ? 1 : 0)) ?? candidates.FirstOrDefault();
            }
            return methods[key] = found;
        }

        static void CallByName(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, false);
            if (m == null) return;
            object result = Call(mb, m, m.GetParameters().Length == 0 ? null : new object[] { null });
            // Any method called this way that returns IEnumerator becomes a coroutine. Unity does
            // this for Start but not for Awake, Update or LateUpdate.
            if (result is IEnumerator routine) StartCoroutine(mb, routine);
        }

        internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        static void Report(Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            if (value is string name && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
            {
                GameObject found = GameObject.Find(name);
                if (found == null) throw new ArgumentException("no active object " + name);
                return type == typeof(GameObject) ? found : found.components.FirstOrDefault(type.IsInstanceOfType);
            }
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original)
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root;
            hold++;
            try
            {
                root = CloneTree(source, null, map);
                root.name = source.name + "(Clone)";
                root.transform.localPosition = source.transform.position;
                root.transform.localRotation = source.transform.rotation;
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
                }
            }
            finally { hold--; }
            Enable(root);
            return map.TryGetValue(original, out Object copy) ? copy : root;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            if (source is Behaviour b) ((Behaviour)target).enabledValue = b.enabledValue;
            for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field declared below MonoBehaviour, Behaviour or Component is
                    // copied, including private ones without SerializeField. A value that is not a
                    // UnityEngine.Object, array or List keeps the same reference, so the clone
                    // shares that instance with the source. Unity's Instantiate copies only
                    // serialized fields and makes new instances of serializable classes.
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(target, MapValue(f.GetValue(source), map));
                }
            }
        }

        /// <summary>References into the cloned hierarchy point at the clone's own objects; arrays and lists are copied.</summary>
        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(MapValue(item, map));
                return copy;
            }
            return value;
        }
    }
}
