// Stand-in for Unity's engine (UnityEngine): Object, GameObject, components, Transform and colliders, written from the game's callers because Unity is not available.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool destroyed;

        public virtual string name { get => m_Name; set => m_Name = value; }

        internal static bool IsAlive(Object o) => o is not null && !o.destroyed;

        public static implicit operator bool(Object exists) => IsAlive(exists);

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !IsAlive(a), bNull = !IsAlive(b);
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Destruction happens at once here, as with Unity's DestroyImmediate; Unity's Destroy
        /// waits until after the current Update loop, so there the object stays alive for the rest
        /// of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!IsAlive(obj)) return;
            if (obj is GameObject go)
                go.DestroyHierarchy();
            else if (obj is Transform)
                return; // Unity refuses to destroy a Transform on its own
            else if (obj is Component c)
                c.DestroyComponent();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // a GameObject, or a component and its GameObject
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            if (original is GameObject go)
                return (T)(Object)GameObject.CloneRoot(go, map);
            GameObject.CloneRoot(((Component)(Object)original).gameObject, map);
            return (T)map[original];
        }
    }

    public class GameObject : Object
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly IReadOnlyList<GameObject> sceneView = scene.AsReadOnly();

        // Every live GameObject in creation order (a live view: copy it before iterating if callbacks may create or destroy objects).
        public static IReadOnlyList<GameObject> All => sceneView;

        internal readonly List<Component> components = new List<Component>();
        readonly Transform m_Transform;
        bool m_Active = true;
        bool dying;

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.go = this;
            components.Add(m_Transform);
            scene.Add(this);
        }

        public Transform transform => m_Transform;
        /// <summary>
        /// Any string is accepted here; Unity throws when setting a tag that is not defined in the
        /// project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => m_Active;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t is not null; t = t.m_Parent)
                    if (!t.go.m_Active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value || destroyed) return;
            bool was = activeInHierarchy;
            m_Active = value;
            m_Transform.ActiveChanged(was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy)
                EngineLoop.Wake(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var c in components)
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        internal void DestroyHierarchy()
        {
            if (destroyed || dying) return;
            dying = true;
            bool was = activeInHierarchy;
            m_Active = false;
            if (was) m_Transform.ActiveChanged(true);
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed)
                    EngineLoop.Send(mb, "OnDestroy");
            foreach (var child in m_Transform.children.ToArray())
                child.go.DestroyHierarchy();
            foreach (var c in components)
                c.destroyed = true;
            destroyed = true;
            m_Transform.Detach();
            scene.Remove(this);
        }

        // Deep copy in the way of Unity's Instantiate: the copy is a root object at the original's world pose.
        internal static GameObject CloneRoot(GameObject original, Dictionary<Object, Object> map)
        {
            var cloned = new List<Component>();
            GameObject copy = CloneTree(original, null, map, cloned);
            copy.name = original.name + " (Clone)";
            Transform o = original.transform, t = copy.transform;
            t.localPosition = o.position;
            t.localRotation = o.rotation;
            t.localScale = o.lossyScale;
            foreach (var c in cloned)
                RemapFields(c, map);
            if (copy.activeInHierarchy)
                copy.transform.WakeActive();
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<Component> cloned)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.m_Active = original.m_Active;
            map[original] = copy;
            map[original.transform] = copy.transform;
            Transform o = original.transform, t = copy.transform;
            t.localPosition = o.localPosition;
            t.localRotation = o.localRotation;
            t.localScale = o.localScale;
            if (parent is not null) t.Attach(parent);
            foreach (var c in original.components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, private ones included; Unity's Instantiate
                // copies only serialized fields, so the others keep their initial values there.
                var cc = (Component)c.MemberwiseCloneComponent();
                cc.go = copy;
                cc.destroyed = false;
                if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                copy.components.Add(cc);
                map[c] = cc;
                cloned.Add(cc);
            }
            foreach (var child in o.children.ToArray())
                CloneTree(child.go, t, map, cloned);
            return copy;
        }

        // Re-points the copied component's references into the original hierarchy at their counterparts.
        // Lists and arrays get their own copies; delegates are not copied (Unity does not serialize them).
        static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            for (Type type = c.GetType(); type is not null && type.Namespace != "UnityEngine"; type = type.BaseType)
            {
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is null) continue;
                    if (value is Delegate)
                        f.SetValue(c, null);
                    else if (value is Object obj)
                    {
                        if (map.TryGetValue(obj, out var counterpart)) f.SetValue(c, counterpart);
                    }
                    else if (value is Array arr)
                    {
                        var copyArr = (Array)arr.Clone();
                        if (arr.Rank == 1)
                            for (int i = 0; i < copyArr.Length; i++)
                                if (copyArr.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copyArr.SetValue(m, i);
                        f.SetValue(c, copyArr);
                    }
                    else if (value is IList list && value.GetType().IsGenericType
                             && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
                    {
                        var copyList = (IList)Activator.CreateInstance(value.GetType());
                        foreach (var e in list)
                            copyList.Add(e is Object eo && map.TryGetValue(eo, out var m) ? m : e);
                        f.SetValue(c, copyList);
                    }
                }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public string tag { get => go.tag; }

        public override string name
        {
            get => go is not null ? go.name : base.name;
            set { if (go is not null) go.name = value; else base.name = value; }
        }

        public T GetComponent<T>() => go.GetComponent<T>();

        internal object MemberwiseCloneComponent() => MemberwiseClone();

        internal void DestroyComponent()
        {
            if (this is MonoBehaviour mb)
            {
                EngineLoop.StopCoroutines(mb);
                if (mb.awoken) EngineLoop.Send(mb, "OnDestroy");
            }
            go?.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Only a flag here; in Unity setting enabled also sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        // Runs the routine at once up to its first yield, then from the frame loop (null if the object is inactive, as Unity refuses).
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        internal Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 m_LocalPosition = Vector3.zero;
        Quaternion m_LocalRotation = Quaternion.identity;
        Vector3 m_LocalScale = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
        public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
        public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

        public Vector3 position
        {
            get => m_Parent is null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
            set => m_LocalPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
            set => m_LocalRotation = m_Parent is null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
        }

        public Vector3 lossyScale => m_Parent is null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Write-only here; Unity's localEulerAngles can also be read.
        /// </summary>
        public Vector3 localEulerAngles { set => m_LocalRotation = Quaternion.Euler(value); }

        public Transform parent { get => m_Parent; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // Local point -> world point through every parent's scale, rotation and position.
        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, point);
            return m_Parent is null ? p : m_Parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = m_Parent is null ? point : m_Parent.InverseTransformPoint(point);
            Vector3 v = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
            return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
        }

        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_Parent)) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            bool wasActive = go.activeInHierarchy;
            Detach();
            if (parent is not null) Attach(parent);
            if (worldPositionStays)
            {
                rotation = wr;
                Vector3 ps = parent is null ? Vector3.one : parent.lossyScale;
                m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
                position = wp;
            }
            ActiveChanged(wasActive);
        }

        internal void Attach(Transform parent)
        {
            m_Parent = parent;
            parent.children.Add(this);
        }

        internal void Detach()
        {
            m_Parent?.children.Remove(this);
            m_Parent = null;
        }

        // Called after this object's active state in the hierarchy may have changed from wasActive.
        internal void ActiveChanged(bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (wasActive && !now) StopCoroutinesBelow();
            else if (!wasActive && now) WakeActive();
        }

        void StopCoroutinesBelow()
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb) EngineLoop.StopCoroutines(mb);
            foreach (var child in children.ToArray())
                child.StopCoroutinesBelow();
        }

        // Awake for every MonoBehaviour below that is active in the hierarchy and has not had it yet.
        internal void WakeActive()
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) EngineLoop.Wake(mb);
            foreach (var child in children.ToArray())
                child.WakeActive();
        }
    }

    public class Collider : Component
    {
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);

        // World axis-aligned box around a local box (centre, half size) of this object.
        internal Bounds WorldBox(Vector3 localCenter, Vector3 localHalf)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            Vector3 h = new Vector3(Math.Abs(localHalf.x * s.x), Math.Abs(localHalf.y * s.y), Math.Abs(localHalf.z * s.z));
            Quaternion r = t.rotation;
            Vector3 ax = r * new Vector3(h.x, 0f, 0f), ay = r * new Vector3(0f, h.y, 0f), az = r * new Vector3(0f, 0f, h.z);
            var ext = new Vector3(
                Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return new Bounds(t.TransformPoint(localCenter), ext * 2f);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; } = Vector3.zero;
        public Vector3 size { get; set; } = Vector3.one;

        public override Bounds bounds => WorldBox(center, size * 0.5f);
    }

    // The missing sprite's mesh is a 16x16 px quad centred on the object.
    public class MeshCollider : Collider
    {
        /// <summary>
        /// A fixed box whatever mesh the object has; Unity's MeshCollider takes its bounds from the
        /// collider's mesh.
        /// </summary>
        public override Bounds bounds => WorldBox(Vector3.zero, new Vector3(8f, 8f, 0f));
    }
}
