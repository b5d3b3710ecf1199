// Stand-in for the Unity engine's player loop: the part of the engine that host/ drives. It keeps the
// scene's root objects, makes components (serializer-made fields, Awake, Start), copies prefabs for
// Instantiate, calls message methods by name and runs one frame of 0.02 s at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using BehaviorDesigner.Runtime.Tasks;
using DG.Tweening;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static string pendingScene;
        public static int frame;
        public static double time;
        static bool loading;

        /// <summary>Host: builds the named scene; false when there is no such scene.</summary>
        public static Func<string, bool> sceneLoader;

        /// <summary>Host: builds a scene or prefabs; Awake runs for the scene's objects once all are built.</summary>
        public static void Load(System.Action build)
        {
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (var go in roots.ToArray()) AwakeTree(go);
        }

        /// <summary>Host: an object kept out of the scene, for Instantiate and Resources.Load.</summary>
        public static GameObject Prefab(string name, params Type[] types)
        {
            var go = new GameObject(name);
            roots.Remove(go);
            foreach (Type t in types) go.AddComponent(t);
            return go;
        }

        public static void Reset()
        {
            foreach (var go in roots) Kill(go);
            roots.Clear(); destroyQueue.Clear(); Resources.prefabs.Clear();
            frame = 0; time = 0; pendingScene = null; Time.timeScale = 1;
            Input.touches.Clear(); Input.held.Clear(); Input.queued.Clear(); Input.BeginFrame();
            Random.rng = new System.Random(1);
            DOTween.tweens.Clear();
            Physics2D.Clear();
        }

        public static bool IsLive(GameObject go)
        {
            Transform t = go.transform;
            while (t.parentT != null) t = t.parentT;
            return !go.destroyed && roots.Contains(t.gameObject);
        }

        public static IEnumerable<GameObject> LiveObjects()
        {
            var stack = new Stack<GameObject>();
            for (int i = roots.Count - 1; i >= 0; i--) stack.Push(roots[i]);
            while (stack.Count > 0)
            {
                var go = stack.Pop();
                if (go.destroyed) continue;
                yield return go;
                for (int i = go.transform.children.Count - 1; i >= 0; i--) stack.Push(go.transform.children[i].gameObject);
            }
        }

        /// <summary>The components of type T on the scene's active objects.</summary>
        internal static List<T> Live<T>()
        {
            var list = new List<T>();
            foreach (var go in new List<GameObject>(LiveObjects()))
                if (go.activeInHierarchy)
                    foreach (var c in go.components) if (c is T t && !c.destroyed) list.Add(t);
            return list;
        }

        /// <summary>One frame: Start, FixedUpdate and physics, Update, coroutines, tweens, animation events, end of frame.</summary>
        public static void Step()
        {
            Input.BeginFrame();
            var behaviours = Live<Behaviour>();
            foreach (var b in behaviours)
                if (b.enabled && !b.started && !b.destroyed) { b.started = true; Message(b, "Start", null); }
            if (Time.timeScale > 0)
            {
                // FixedUpdate and one physics step run exactly once per frame here, using the
                // frame's deltaTime; Unity runs them zero or more times a frame at the fixed
                // timestep.
                foreach (var b in behaviours) if (b.enabled && !b.destroyed) Message(b, "FixedUpdate", null);
                Physics2D.Step(Time.deltaTime);
            }
            foreach (var b in behaviours) if (b.enabled && b.started && !b.destroyed) Message(b, "Update", null);
            foreach (var b in behaviours) if (b is MonoBehaviour m) m.StepCoroutines();
            DOTween.Step();
            foreach (var a in Live<Animator>()) a.FireEvents();
            EndOfFrame();
            time += Time.deltaTime;
            frame++;
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in list)
                {
                    if (o is GameObject go) { Detach(go); Kill(go); }
                    else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
                }
            }
            if (pendingScene == null) return;
            string scene = pendingScene;
            pendingScene = null;
            // The old roots are cleared before the new scene is built, so a scene name that cannot
            // be built leaves no objects at all in this stub; Unity keeps the current scene when
            // the load fails and only logs the error.
            foreach (var go in roots) Kill(go);
            roots.Clear();
            if (sceneLoader == null || !sceneLoader(scene))
                Console.WriteLine($"Scene '{scene}' couldn't be loaded because it has not been added to the build settings");
        }

        static void Detach(GameObject go)
        {
            Transform t = go.transform;
            if (t.parentT != null) t.parentT.children.Remove(t); else roots.Remove(go);
        }

        /// <summary>
        /// Objects destroyed through here get no OnDisable or OnDestroy message in this stub; Unity
        /// sends both before the object goes.
        /// </summary>
        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children) Kill(child.gameObject);
        }

        public static void AwakeTree(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray()) Awake(c);
            foreach (var child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static void Awake(Component c)
        {
            if (loading || c.awoken) return;
            c.awoken = true;
            Message(c, "Awake", null);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a message method, private or not, found by name on the component's runtime type.</summary>
        public static bool Message(Component c, string name, object[] args)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    foreach (var mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        if (mi.Name == name && mi.GetParameters().Length <= 1) { m = mi; break; }
                methods[(type, name)] = m;
            }
            if (m == null) return false;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : args ?? new object[1]); }
            catch (Exception e) { Report(e); }
            return true;
        }

        /// <summary>An exception in the game's code is printed and the frame goes on.</summary>
        public static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            string where = e.StackTrace?.Split('\n')[0].Trim() ?? "";
            Console.WriteLine($"{e.GetType().Name}: {e.Message} {where}");
        }

        // ---- serializer: fields of engine-made components and copies of prefabs ----

        static IEnumerable<FieldInfo> SerializedFields(Type t) => t.GetFields(BindingFlags.Instance | BindingFlags.Public);

        static bool IsSerializableClass(Type t) =>
            t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t != typeof(string);

        /// <summary>A public field of an array, List or [Serializable] class type is never null; a string is "".</summary>
        internal static void MakeFields(object o)
        {
            foreach (var f in SerializedFields(o.GetType()))
            {
                if (f.IsInitOnly || f.GetValue(o) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(o, "");
                else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(t));
                else if (IsSerializableClass(t) && t.GetConstructor(Type.EmptyTypes) != null)
                {
                    object v = Activator.CreateInstance(t);
                    MakeFields(v);
                    f.SetValue(o, v);
                }
            }
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = source.transform.position;
            roots.Add(copy);
            AwakeTree(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType());
            roots.Remove(copy);
            copy.tag = source.tag; copy.layer = source.layer; copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) { copy.transform.parentT = parent; parent.children.Add(copy.transform); }
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            // Only public fields are copied, so a private field marked [SerializeField] keeps its
            // constructor value in the copy in this stub; Unity's Instantiate copies those fields
            // too.
            foreach (var f in SerializedFields(from.GetType()))
                if (!f.IsInitOnly) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>References into the prefab point at the copy's objects; arrays, lists, tasks and [Serializable] classes are copied.</summary>
        static object Copy(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Copy(a.GetValue(i), map), i);
                    return arr;
                case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var l = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in list) l.Add(Copy(e, map));
                    return l;
            }
            if (v is Task || IsSerializableClass(v.GetType()))
            {
                object c = memberwiseClone.Invoke(v, null);
                CopyFields(v, c, map);
                return c;
            }
            return v;
        }
    }
}
