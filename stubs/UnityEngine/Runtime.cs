// Stand-in for Unity's player loop: messages found by name, Awake/OnEnable/Start/Update/FixedUpdate/
// LateUpdate/OnDisable/OnDestroy, coroutines, end-of-frame destruction and Instantiate's cloning.
// Written from the scripts' calls; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Runtime
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static int buildDepth;
        static readonly List<GameObject> deferred = new List<GameObject>();
        public static readonly List<Exception> Exceptions = new List<Exception>();

        internal static void Reset()
        {
            Objects.Clear(); destroyQueue.Clear(); deferred.Clear(); Coroutines.All.Clear(); Exceptions.Clear();
            buildDepth = 0;
        }

        static MethodInfo Find(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1 && !x.IsAbstract);
            return messages[(type, message)] = m;
        }

        internal static void Send(object target, string message, object arg = null)
        {
            MethodInfo m = Find(target.GetType(), message);
            if (m == null) return;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator e && target is MonoBehaviour mb) Coroutines.Start(mb, e);
            }
            catch (TargetInvocationException ex) { Log(ex.InnerException); }
        }

        internal static void Log(Exception ex)
        {
            Exceptions.Add(ex);
            Console.Error.WriteLine(ex);
        }

        // Unity calls Awake/OnEnable when an object becomes active, OnDisable when it stops being active.
        internal static void Refresh(GameObject go)
        {
            if (go == null) return;
            if (buildDepth > 0) { if (!deferred.Contains(go)) deferred.Add(go); return; }
            bool active = go.activeInHierarchy;
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
            {
                if (b.destroyed) continue;
                if (active && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
                bool want = active && b.enabledField && b.awoken && !b.destroyed;
                if (want && !b.enabledState) { b.enabledState = true; Send(b, "OnEnable"); }
                else if (!want && b.enabledState) { b.enabledState = false; Send(b, "OnDisable"); }
            }
            if (!active) Coroutines.StopAll(go);
            foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        internal static void EndBuild()
        {
            if (--buildDepth > 0) return;
            var list = deferred.ToList();
            deferred.Clear();
            foreach (GameObject go in list) if (go.transform.parent == null || !list.Contains(go.transform.parent.gameObject)) Refresh(go);
        }

        static List<Behaviour> Live() => Objects.Where(g => !g.destroyed && g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.enabledState && !b.destroyed).ToList();

        static void Each(string message)
        {
            foreach (Behaviour b in Live())
                if (b.enabledState && !b.destroyed) Send(b, message);
        }

        static void StartPending()
        {
            foreach (Behaviour b in Live())
                if (!b.started && b.enabledState) { b.started = true; Send(b, "Start"); }
        }

        internal static void Frame()
        {
            Scenes.Step();
            StartPending();
            Time.fixedTimeAccumulated += Time.deltaTime;
            // Runs one fixed step for each whole fixedDeltaTime the frames have added, with no
            // limit. For example, a deltaTime of 0.05 with a fixedDeltaTime of 0.02 gives two
            // steps and carries 0.01 over. Unity caps the time a frame can add at
            // Time.maximumDeltaTime.
            while (Time.fixedTimeAccumulated >= Time.fixedDeltaTime - 1e-6f)
            {
                Time.fixedTimeAccumulated -= Time.fixedDeltaTime;
                Each("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                StartPending();
            }
            Each("Update");
            Coroutines.Step();
            Each("LateUpdate");
            Time.time += Time.deltaTime;
            Time.frameCount++;
            FlushDestroy();
        }

        internal static void QueueDestroy(Object obj, float at) => destroyQueue.Add((obj, at));

        static void FlushDestroy()
        {
            var due = destroyQueue.Where(d => d.at <= Time.time).ToList();
            destroyQueue.RemoveAll(d => d.at <= Time.time);
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList()) DestroyNow(c);
                go.destroyed = true;
                go.transform.parent?.children.RemoveAll(t => ReferenceEquals(t, go.transform)); // by reference: destroyed objects equal each other
                Coroutines.StopAll(go);
                Objects.RemoveAll(g => ReferenceEquals(g, go));
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    if (b.enabledState) { b.enabledState = false; Send(b, "OnDisable"); }
                    if (b.awoken) Send(b, "OnDestroy");
                    if (b is MonoBehaviour mb) Coroutines.StopAll(mb);
                }
                c.destroyed = true;
                if (c.gameObject != null && !(c is Transform)) c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
            }
            else obj.destroyed = true;
        }
    }

    internal static class Coroutines
    {
        internal static readonly List<Coroutine> All = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            All.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception ex) { Runtime.Log(ex); more = false; }
            if (!more) { Finish(co); return; }
            object y = co.routine.Current;
            co.waitingFor = y;
            if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
            else if (y is IEnumerator nested) co.waitingFor = Start(co.owner, nested);
        }

        static void Finish(Coroutine co) { co.done = true; All.Remove(co); }

        /// <summary>
        /// Any other yield value, null or not, resumes at the next Step after Update. Unity instead
        /// resumes a WaitForFixedUpdate after FixedUpdate and a WaitForEndOfFrame at the end of the
        /// frame.
        /// </summary>
        static bool Ready(Coroutine co) => co.waitingFor switch
        {
            WaitForSeconds _ => Time.time >= co.resumeAt - 1e-6f,
            Coroutine inner => inner.done,
            AsyncOperation op => op.isDone,
            _ => true
        };

        internal static void Step()
        {
            foreach (Coroutine co in All.ToList())
                if (!co.done && All.Contains(co) && Ready(co)) Advance(co);
        }

        internal static void Stop(Coroutine co) { if (co != null) Finish(co); }
        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in All.Where(c => ReferenceEquals(c.owner, owner)).ToList()) Finish(co);
        }
        internal static void StopAll(GameObject go)
        {
            foreach (Coroutine co in All.Where(c => ReferenceEquals(c.owner.gameObject, go)).ToList()) Finish(co);
        }
    }

    // Instantiate: a new object of each type, with the serialized fields copied, and references to parts of
    // the original pointed at the clone's own parts, as Unity does.
    internal static class Cloner
    {
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                var soMap = new Dictionary<Object, Object> { [so] = copy };
                CopyFields(so, copy, soMap, so.GetType().Assembly == typeof(Object).Assembly);
                copy.name = so.name + "(Clone)";
                Runtime.Send(copy, "Awake");
                Runtime.Send(copy, "OnEnable");
                return (T)(object)copy;
            }
            GameObject source = original is Component c ? c.gameObject : (GameObject)(object)original;
            var map = new Dictionary<Object, Object>();
            Runtime.buildDepth++;
            GameObject clone;
            try
            {
                clone = CreateTree(source, map);
                Runtime.Refresh(clone);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from) CopyFields(from, pair.Value, map, from.GetType().Assembly == typeof(Object).Assembly);
                clone.name = source.name + "(Clone)";
                if (parent != null) clone.transform.SetParent(parent, false);
                if (position.HasValue) clone.transform.position = position.Value;
                if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            }
            finally { Runtime.EndBuild(); }
            return (T)(object)map[original];
        }

        static GameObject CreateTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { layer = source.layer, tag = source.tag, active = source.active };
            map[source] = go;
            if (source.transform.GetType() != typeof(Transform)) go.AddComponent(source.transform.GetType());
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                SerializedFields.Fill(copy);
                copy.go = go;
                copy.name = go.name;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = CreateTree(child.gameObject, map);
                childClone.transform.SetParent(go.transform, false);
            }
            return go;
        }

        static readonly HashSet<string> internals = new HashSet<string> { "go", "awoken", "started", "enabledState", "children", "parentField", "destroyed", "id" };

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, bool engineType)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                if (internals.Contains(f.Name) && f.DeclaringType.Assembly == typeof(Object).Assembly) continue;
                if (!engineType && f.DeclaringType.Assembly != typeof(Object).Assembly && !SerializedFields.IsSerialized(f)) continue;
                f.SetValue(to, Copy(f.GetValue(from), map));
            }
            if (from is Object o) ((Object)to).name = o.name;
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return value;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Copy(a.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(Copy(item, map));
                    return newList;
            }
            Type type = value.GetType();
            if (type.IsClass && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type))
            {
                object copy = SerializedFields.New(type);
                CopyFields(value, copy, map, false);
                return copy;
            }
            return value;
        }
    }

    internal static class SerializedFields
    {
        // Unity serializes public fields and [SerializeField] ones, never properties, statics or [NonSerialized].
        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializableType(f.FieldType);
        }

        // As Unity's serializer does for a new object: null strings, arrays, lists and serializable classes are filled.
        internal static void Fill(object obj, int depth = 0)
        {
            // Nesting stops after eight levels (depth 0 to 7), whereas Unity's serializer goes ten
            // levels deep.
            if (depth > 7) return;
            for (Type t = obj.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerialized(f) || f.GetValue(obj) != null || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(obj, "");
                    else if (ft.IsArray) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (!ft.IsAbstract && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                    {
                        object value = Activator.CreateInstance(ft, true);
                        f.SetValue(obj, value);
                        Fill(value, depth + 1);
                    }
                }
        }

        // A new object as Unity's serializer makes one: the parameterless constructor, else none at all.
        internal static object New(Type t) => t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);

        internal static bool IsSerializableType(Type t)
        {
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t)) return true;
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // An array or list whose elements are themselves arrays or lists passes these checks,
            // although Unity's serializer skips such nested collections.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsGenericType) return false;
            if (t.Assembly == typeof(Object).Assembly && t.IsValueType) return true;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            return t.IsSerializable || t.Assembly == typeof(Object).Assembly;
        }
    }
}
