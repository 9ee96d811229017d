// Stand-in for the Unity engine (not Unity's code): objects, game objects, components and the
// transform hierarchy, with only the members that the game's files call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        public override string ToString() { return name; }

        /// <summary>
        /// Unlike Unity, where this keeps the target from being destroyed when a new scene loads,
        /// this stub's method has an empty body and does nothing with the target.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>A deep copy of a game object (or of the game object holding a component); references inside the copied hierarchy point at the copies.</summary>
        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject src = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(src, map);
            copy.name = src.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Value is Component c && !(c is Transform)) CopyFields((Component)pair.Key, c, map);
            }
            if (parent != null) copy.transform.SetParent(parent, false);
            else EngineLoop.roots.Add(copy);
            if (copy.activeInHierarchy) copy.Activate();
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false) { activeSelf = src.activeSelf, placeholder = src.placeholder };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.localRotation = src.transform.localRotation;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType());
                nc.gameObject = go;
                if (c is Behaviour b) ((Behaviour)nc).enabledSelf = b.enabledSelf;
                go.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in src.transform.children)
            {
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            }
            return go;
        }

        /// <summary>Fields that the engine keeps with an object: public ones and [SerializeField] ones, not [NonSerialized] or delegates.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsInitOnly) continue;
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
                }
            }
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(from.GetType()))
            {
                f.SetValue(to, Remap(f.GetValue(from), map));
            }
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return o is not null && map.TryGetValue(o, out var m) ? m : v;
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) copy.Add(Remap(e, map));
                return copy;
            }
            if (v is Array arr)
            {
                var copy = (Array)arr.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            return v;
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string method)
        {
            if (!methods.TryGetValue((type, method), out var mi))
            {
                for (var t = type; t != null && mi == null && t != typeof(object); t = t.BaseType)
                {
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == method && m.GetParameters().Length <= 1 && !m.IsAbstract) { mi = m; break; }
                    }
                }
                methods[(type, method)] = mi;
            }
            return mi;
        }

        /// <summary>Calls a message method (Awake, Update, OnClick...) if the component has one; an exception is logged, as the engine does.</summary>
        internal static bool Invoke(Component c, string method, object arg = null)
        {
            var mi = FindMethod(c.GetType(), method);
            if (mi == null) return false;
            try
            {
                mi.Invoke(c, mi.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool placeholder;
        internal bool isAsset;
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get; internal set; } = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene) EngineLoop.roots.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && !isAsset && (transform.parent == null ? EngineLoop.roots.Contains(this) : transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            if (!value && was) Deactivate();
            activeSelf = value;
            if (value && activeInHierarchy) Activate();
        }

        /// <summary>Awake and OnEnable for the components of this newly active subtree.</summary>
        internal void Activate()
        {
            foreach (var c in components.ToArray())
            {
                if (c is Behaviour b) b.Wake();
            }
            foreach (var child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) child.gameObject.Activate();
            }
        }

        internal void Deactivate()
        {
            foreach (var child in transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) child.gameObject.Deactivate();
            }
            foreach (var c in components.ToArray())
            {
                if (c is Behaviour b) b.Sleep();
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b && activeInHierarchy) b.Wake();
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        /// <summary>On a placeholder node (from a blank prefab) a missing component is added, standing in for what the prefab held.</summary>
        public Component GetComponent(Type type)
        {
            foreach (var c in components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            // Unity's GetComponent gives null when no component matches. This stub also gives
            // null, except on a placeholder node, where it makes, adds and fills a new component
            // of a concrete Component type.
            return placeholder && !type.IsAbstract && !type.IsInterface && typeof(Component).IsAssignableFrom(type) ? AddPlaceholderComponent(type, new List<Type>()) : null;
        }

        internal Component AddPlaceholderComponent(Type type, List<Type> filling)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            filling.Add(type);
            foreach (var f in SerializedFields(type))
            {
                var ft = f.FieldType;
                var v = f.GetValue(c);
                if (v == null && (ft.IsArray || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    f.SetValue(c, ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : Activator.CreateInstance(ft));
                }
                // A prefab holds no reference to the scene's camera.
                else if ((ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !filling.Contains(ft) && ft != typeof(Camera)) && (Object)v == null)
                {
                    var child = transform.FindOrMake(f.Name);
                    f.SetValue(c, ft == typeof(GameObject) ? child.gameObject : ft == typeof(Transform) ? child : (object)(child.gameObject.GetComponentIn(ft) ?? child.gameObject.AddPlaceholderComponent(ft, filling)));
                }
            }
            filling.Remove(type);
            if (c is Behaviour b && activeInHierarchy) b.Wake();
            return c;
        }

        Component GetComponentIn(Type type)
        {
            foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (var c in components) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            foreach (var t in transform.SelfAndDescendants())
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy && !t.gameObject.isAsset) continue;
                foreach (var c in t.gameObject.components) if (c is T v) list.Add(v);
            }
            return list.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public override string ToString() { return gameObject.name + " (" + GetType().Name + ")"; }
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true, awoken, live, started;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value) return;
                enabledSelf = value;
                if (!value) Sleep();
                else if (gameObject.activeInHierarchy) Wake();
            }
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Invoke(this, "Awake");
            }
            if (enabledSelf && !live && gameObject.activeInHierarchy)
            {
                live = true;
                EngineLoop.live.Add(this);
                Invoke(this, "OnEnable");
            }
        }

        internal void Sleep()
        {
            // This stub never sends OnDisable, unlike Unity, which calls OnDisable when an enabled
            // behaviour is disabled or its game object becomes inactive.
            if (!live) return;
            live = false;
            EngineLoop.live.Remove(this);
            if (this is Collider) Collider.touching.RemoveWhere(p => p.Item1 == this || p.Item2 == this);
            // Both setting enabled to false and deactivating the object reach this line, so here
            // coroutines stop in either case. In Unity, disabling the behaviour leaves its
            // coroutines running, and only deactivating the game object stops them.
            if (this is MonoBehaviour mb) mb.StopAllCoroutines();
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            EngineLoop.coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (var co in EngineLoop.coroutines)
            {
                if (co.owner == this) co.done = true;
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (p == _parent && p != null) return;
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            DetachFromParent();
            EngineLoop.roots.Remove(gameObject);
            _parent = p;
            if (p != null) p.children.Add(this);
            else EngineLoop.roots.Add(gameObject);
            if (worldPositionStays) position = world;
            bool nowActive = gameObject.activeInHierarchy;
            if (wasActive && !nowActive) gameObject.Deactivate();
            else if (!wasActive && nowActive) gameObject.Activate();
        }

        internal void DetachFromParent()
        {
            if (_parent != null) _parent.children.Remove(this);
            _parent = null;
        }

        public Vector3 lossyScale
        {
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        /// <summary>World position: the parent chain's offsets and scales.</summary>
        public Vector3 position
        {
            // Unlike Unity, the parent's rotation is never applied: the local offset is scaled by
            // the parent's lossy scale and added, but not rotated. World positions under a rotated
            // parent therefore differ from Unity's.
            get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
            set
            {
                if (_parent == null) { localPosition = value; return; }
                Vector3 s = _parent.lossyScale, d = value - _parent.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        /// <summary>The descendant at a slash-separated path; on a placeholder node a missing child is made.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children)
                {
                    if (c.gameObject.name == part) { next = c; break; }
                }
                // Unity's Find returns null for a missing child. This stub does the same, except
                // under a placeholder node, where FindOrMake adds the missing child instead.
                if (next == null && t.gameObject.placeholder) next = t.FindOrMake(part);
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        internal Transform FindOrMake(string childName)
        {
            foreach (var c in children) if (c.gameObject.name == childName) return c;
            var go = new GameObject(childName, false) { placeholder = true };
            go.transform._parent = this;
            children.Add(go.transform);
            if (go.activeInHierarchy) go.Activate();
            return go.transform;
        }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (var c in children.ToArray())
            {
                foreach (var d in c.SelfAndDescendants()) yield return d;
            }
        }

        /// <summary>The hierarchy path from the root, as Find takes it.</summary>
        public string GetPath()
        {
            return _parent == null ? gameObject.name : _parent.GetPath() + "/" + gameObject.name;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
}
