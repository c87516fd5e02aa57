// Stand-in for the Unity engine (UnityEngine): the host's frame loop, the scripts' messages,
// coroutines and Invoke, Instantiate with the serializer's copy rules, Destroy, and scene loads.
// Engine.Frame and Engine.Reset are the host's part; Unity has no such class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending { public MonoBehaviour owner; public string method; public float due; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        private static readonly List<Object> toDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static bool building, inFrame;
        private static int frameCount, pendingScene = -1;
        private static float fixedAccumulator;

        /// <summary>One frame: time, pending Starts, fixed steps with physics, Update, Invokes and
        /// coroutines, LateUpdate, end-of-frame destroys, a pending scene load, input edges.</summary>
        public static void Frame(float deltaTime = 1f / 60f)
        {
            inFrame = true;
            frameCount++;
            Time.unscaledDeltaTime = deltaTime;
            Time.unscaledTime += deltaTime;
            float scaled = deltaTime * Time.timeScale;
            Time.time += scaled;
            RunStarts();
            fixedAccumulator += scaled;
            // Unity caps the fixed steps of one frame through Time.maximumDeltaTime, and there is
            // no such cap here: a 0.5 s frame with a 0.02 s step runs about 25 FixedUpdates.
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = scaled;
            Broadcast("Update");
            RunInvokes();
            RunCoroutines();
            Broadcast("LateUpdate");
            while (toDestroy.Count > 0)
            {
                Object obj = toDestroy[0];
                toDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
            inFrame = false;
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadNow(index);
            }
            Input.EndFrame();
        }

        /// <summary>Empties the world and the stand-in's static state, for tests.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            toDestroy.Clear();
            building = inFrame = false;
            frameCount = 0;
            pendingScene = -1;
            fixedAccumulator = 0;
            Time.time = Time.unscaledTime = 0;
            Time.timeScale = 1;
            Input.Clear();
            Physics.Clear();
            SceneManager.Clear();
            Resources.assets.Clear();
            Application.ClearEvents();
        }

        internal static void RequestLoad(int index)
        {
            if (inFrame) pendingScene = index;
            else LoadNow(index);
        }

        private static void LoadNow(int index)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            SceneManager.active = new Scene(SceneManager.buildList[index].name, index);
            int first = objects.Count;
            building = true;
            try { SceneManager.buildList[index].build(); }
            finally { building = false; }
            foreach (GameObject go in objects.Skip(first).ToArray())
                if (!go.destroyed && go.activeInHierarchy) Wake(go);
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.awoken && mb.gameObject.activeInHierarchy) Send(mb, "OnLevelWasLoaded", index);
        }

        // ---- messages ----

        private static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            return methods[(type, name, parameters)] = found;
        }

        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo method = FindMethod(mb.GetType(), message, args.Length);
            if (method == null) return;
            try { method.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken) Send(mb, message, arg);
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, message);
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.awoken || mb.started || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                Send(mb, "Start");
            }
        }

        private static void Wake(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Wake(mb);
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void Added(Component component)
        {
            if (!(component is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (!building && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, mb.enabled ? "OnEnable" : "OnDisable");
        }

        private static IEnumerable<GameObject> Subtree(GameObject go, bool activeOnly)
        {
            yield return go;
            foreach (Transform child in go.transform)
                if (!activeOnly || child.gameObject.activeSelf)
                    foreach (GameObject g in Subtree(child.gameObject, activeOnly)) yield return g;
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (building) return;
            foreach (GameObject g in Subtree(go, true).ToArray())
            {
                if (g.destroyed) continue;
                if (nowActive) { if (g.activeInHierarchy) Wake(g); continue; }
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || !mb.awoken) continue;
                    coroutines.RemoveAll(co => co.owner == mb);
                    if (mb.enabled) Send(mb, "OnDisable");
                }
            }
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            if (Step(co)) coroutines.Add(co);
            return co;
        }

        private static bool Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
            co.resumeFrame = frameCount + 1;
            // Only WaitForSeconds delays by time. Any other yielded value, such as
            // WaitForEndOfFrame, WaitForFixedUpdate, WaitUntil or a nested coroutine, resumes
            // after one frame, where Unity would wait for what it names.
            co.resumeAt = co.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            return true;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!coroutines.Contains(co)) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (frameCount < co.resumeFrame || Time.time < co.resumeAt) continue;
                if (!Step(co)) coroutines.Remove(co);
            }
        }

        private static void RunInvokes()
        {
            foreach (Pending p in invokes.ToArray())
            {
                if (Time.time < p.due) continue;
                invokes.Remove(p);
                if (!p.owner.destroyed) Send(p.owner, p.method);
            }
        }

        // ---- Destroy ----

        internal static void Destroy(Object obj)
        {
            if (obj == null || toDestroy.Contains(obj)) return;
            toDestroy.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is Component component && !(obj is Transform))
            {
                if (component is MonoBehaviour mb && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                component.gameObject.components.Remove(component);
                MarkDestroyed(component);
                return;
            }
            // Unity refuses to destroy a Transform and logs an error; here destroying one removes
            // its whole GameObject.
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            if (go.activeInHierarchy) ActiveChanged(go, false);
            foreach (GameObject g in Subtree(go, false).ToArray()) MarkDestroyed(g);
            go.transform.Detach();
        }

        private static void MarkDestroyed(Object obj)
        {
            obj.destroyed = true;
            if (obj is MonoBehaviour mb)
            {
                if (mb.awoken) Send(mb, "OnDestroy");
                behaviours.Remove(mb);
                coroutines.RemoveAll(co => co.owner == mb);
            }
            if (obj is GameObject go)
            {
                objects.Remove(go);
                foreach (Component c in go.components) MarkDestroyed(c);
            }
        }

        // ---- Instantiate and the serializer's rules ----

        internal static T Instantiate<T>(T original, Transform parent, bool setPose, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Unity also clones assets such as a ScriptableObject or Material; here any original
            // that is neither a GameObject nor a Component throws this null error.
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToArray())
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            if (parent != null) copy.transform.Attach(parent);
            if (setPose)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            if (!building && copy.activeInHierarchy)
                foreach (GameObject g in Subtree(copy, true).ToArray())
                    if (!g.destroyed && g.activeInHierarchy) Wake(g);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelfValue = source.activeSelfValue };
            map[source] = go;
            if (source.transform is RectTransform) go.AddComponent<RectTransform>();
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.gameObject = go;
                go.components.Add(made);
                if (made is MonoBehaviour mb) behaviours.Add(mb);
                map[c] = made;
            }
            foreach (Transform child in source.transform)
                CloneTree(child.gameObject, map).transform.Attach(go.transform);
            return go;
        }

        private static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute)) &&
            (f.IsPublic || f.IsDefined(typeof(SerializeField)));

        private static bool IsSerializableClass(Type t) =>
            t.IsClass && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false)
            && !typeof(Delegate).IsAssignableFrom(t) && !(t.IsGenericType);

        private static bool IsCopyable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // User structs marked [Serializable] are left uncopied here, though Unity's serializer
            // copies them; only UnityEngine value types pass.
            if (t.IsValueType) return t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
            if (t.IsArray) return t.GetArrayRank() == 1 && IsCopyable(t.GetElementType());
            // Nested collections, such as a list of lists or a jagged array, pass this check and
            // are copied, while Unity's serializer skips them.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsCopyable(t.GetGenericArguments()[0]);
            return IsSerializableClass(t);
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f) && IsCopyable(f.FieldType)) yield return f;
        }

        private static void CopyFields(object source, object target, Type type, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(type))
                f.SetValue(target, CopyValue(f.GetValue(source), f.FieldType, map));
        }

        private static object CopyValue(object value, Type type, Dictionary<object, object> map)
        {
            // A null string, list, array or serializable-class field stays null in the copy.
            // Unity's copy gets an empty one instead, as a new component does after
            // FillSerialized.
            if (value == null) return null;
            if (value is Object obj) return map.TryGetValue(obj, out object mapped) ? mapped : obj;
            if (type.IsValueType || type == typeof(string)) return value;
            if (type.IsArray)
            {
                Array source = (Array)value, copy = Array.CreateInstance(type.GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++) copy.SetValue(CopyValue(source.GetValue(i), type.GetElementType(), map), i);
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, type.GetGenericArguments()[0], map));
                return copy;
            }
            object made = NewSerializable(type);
            CopyFields(value, made, type, map);
            return made;
        }

        private static object NewSerializable(Type type) =>
            type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);

        /// <summary>As Unity's deserializer does, serialized strings, lists, arrays and
        /// serializable classes of a new component are never null.</summary>
        internal static void FillSerialized(object target, int depth = 0)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType.IsValueType) continue;
                Type t = f.FieldType;
                object empty = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : t.IsGenericType ? Activator.CreateInstance(t) : NewSerializable(t);
                f.SetValue(target, empty);
                if (IsSerializableClass(t)) FillSerialized(empty, depth + 1);
            }
        }
    }
}
