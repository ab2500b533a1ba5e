// Stand-in for the Unity engine's objects (no rendering, no physics): objects, components and
// their hierarchy, with copying by Instantiate and the bool test of a destroyed object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// This stub does nothing here, whereas Unity keeps the target alive across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>
        /// Unity delays destruction to the end of the frame and also removes a component passed to
        /// it. This stub acts at once and only on game objects, and ignores a component argument.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go == null || go.destroyed) return;
            if (go.activeInHierarchy) go.Deactivated();
            go.transform.parent = null;
            go.MarkDestroyed();
        }

        public static Object Instantiate(Object original)
        {
            // Uses the original's position with no rotation. Unity's one-argument Instantiate also
            // keeps the original's rotation.
            return Instantiate(original, ((GameObject)original).transform.position, Quaternion.identity);
        }

        /// <summary>
        /// Copies the object with its children, scripts and their public and [SerializeField]
        /// fields; references into the copied object point at the copies. The copy's Awake runs
        /// at once.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // The rotation argument is ignored in this stub. Unity applies it to the copy.
            GameObject source = (GameObject)original;
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map)
            {
                Component from = pair.Key as Component;
                if (from != null && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            if (copy.activeInHierarchy) copy.Activated();
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelf = source.activeSelf;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.position = source.transform.position;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string) return value;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            Array array = value as Array;
            if (array != null && array.Rank == 1)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Remap(array.GetValue(i), map), i);
                return result;
            }
            IList list = value as IList;
            if (list != null && !(value is Array))
            {
                IList result = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) result.Add(Remap(item, map));
                return result;
            }
            // Any other object, including an instance of a [Serializable] class, is shared between
            // original and copy here. Unity's copy gets its own instance of such a field.
            return value;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        /// <summary>An object kept as a prefab runs none of its scripts; only its copies do.</summary>
        public bool isPrefab;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public bool activeSelf { get { return active; } internal set { active = value; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!active || isPrefab || destroyed) return false;
                Transform parent = transform.parent;
                return parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            if (before && !value) Deactivated();
            active = value;
            if (!before && activeInHierarchy) Activated();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(require.m_Type0) == null) AddComponent(require.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) c.Wake();
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found) where T : Component
        {
            foreach (Component c in components) if (c is T) found.Add((T)c);
            foreach (Transform child in transform.children)
                if (child.gameObject.activeSelf) child.gameObject.Collect(found);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Send(methodName, false, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            Send(methodName, true, value, options);
        }

        /// <summary>
        /// Calls the method of that name on every script of the object, private ones too; a
        /// value also reaches a method that takes none.
        /// </summary>
        void Send(string methodName, bool hasValue, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour) received |= ((MonoBehaviour)c).Call(methodName, hasValue, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + methodName + " has no receiver on " + name);
        }

        internal void Activated()
        {
            foreach (Component c in components.ToArray()) c.Wake();
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Activated();
        }

        internal void Deactivated()
        {
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Deactivated();
            foreach (Component c in components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (b != null && b.awoken && b.enabled) b.Call("OnDisable", false, null);
            }
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            Engine.objects.Remove(this);
            foreach (Component c in components) c.destroyed = true;
            foreach (Transform child in transform.children) child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Collider collider { get { return gameObject.collider; } }
        public Animation animation { get { return gameObject.animation; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            gameObject.SendMessage(methodName, value, options);
        }

        internal virtual void Wake() { }
    }

    public class Transform : Component
    {
        private Transform mParent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        /// <summary>
        /// A plain field in this stub, unlike Unity, where position is world space combined with
        /// the parent's transform. Moving a parent here does not move its children.
        /// </summary>
        public Vector3 position;

        public Transform parent
        {
            get { return mParent; }
            set
            {
                if (mParent != null) mParent.children.Remove(this);
                mParent = value;
                if (value != null) value.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool mEnabled = true;
        internal bool awoken;
        internal bool started;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value) return;
                mEnabled = value;
                if (awoken && gameObject.activeInHierarchy) Call(value ? "OnEnable" : "OnDisable", false, null);
            }
        }

        internal override void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake", false, null);
            }
            if (mEnabled && !destroyed && gameObject.activeInHierarchy) Call("OnEnable", false, null);
        }

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal bool Call(string methodName, bool hasValue, object value)
        {
            string key = GetType().FullName + "." + methodName;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = GetType(); m == null && t != null; t = t.BaseType)
                {
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (candidate.Name == methodName && candidate.GetParameters().Length <= 1) { m = candidate; break; }
                }
                methods[key] = m;
            }
            if (m == null) return false;
            int count = m.GetParameters().Length;
            if (count == 1 && !hasValue) return false;
            try
            {
                m.Invoke(this, count == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the coroutine to its first yield; the engine resumes it each frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            if (c.Step()) Engine.coroutines.Add(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double wakeAt;

        internal bool Step()
        {
            if (!routine.MoveNext()) return false;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            wakeAt = Engine.time + (wait != null ? wait.seconds : 0f);
            return true;
        }
    }
}
