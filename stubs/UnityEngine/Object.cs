// Stand-in for Unity's engine (written from the game's calls): Object, GameObject, components, Transform, Instantiate/Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        int id = ++nextId;
        string _name;
        internal bool destroyed;

        public virtual string name { get => _name ?? ""; set => _name = value; }
        public int GetInstanceID() => id;
        internal void NewId() => id = ++nextId;

        // Unity's null: a destroyed object equals null and converts to false.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && IsNull(this);
        public override int GetHashCode() => id;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject || obj is Component) Engine.ScheduleDestroy(obj, t);
            else obj.destroyed = true;
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject g) Engine.DestroyObject(g);
            else if (obj is Component c) Engine.DestroyComponent(c);
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            // Unity honours this only for root GameObjects or components on them, and warns
            // otherwise; this stub marks the root of whatever hierarchy holds the object.
            if (g) g.transform.root.gameObject.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject g in Engine.LiveObjects)
                if (g.activeInHierarchy)
                {
                    if (type.IsInstanceOfType(g)) return g;
                    foreach (Component c in g.components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
                }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object => Cloner.Instantiate(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Instantiate(original, parent, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
            => Cloner.Instantiate(original, parent, false, default, default, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Cloner.Instantiate(original, null, true, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => Cloner.Instantiate(original, parent, true, position, rotation);
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public bool CompareTag(string t) => go.tag == t;
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => go.GetComponentsInParent<T>(includeInactive);
        public T[] GetComponents<T>() => go.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;
        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (this is MonoBehaviour mb) Engine.EnabledChanged(mb);
            }
        }
        public bool isActiveAndEnabled => enabledFlag && go.activeInHierarchy;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, isAsset, isPlaceholder, isSceneRoot, anyComponent, dontDestroy;
        readonly RectTransform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (Type t in components) AddComponent(t);
        }

        // Every object's transform is a RectTransform, so UI code finds one wherever it looks.
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            _transform = new RectTransform { go = this };
            components.Add(_transform);
            if (!asset) Engine.objects.Add(this);
        }

        public Transform transform => _transform;
        public GameObject gameObject => this;
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool CompareTag(string t) => tag == t;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = _transform; t != null; t = t.parentRef)
                    if (!t.go.activeSelfFlag) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (value && isAsset && isPlaceholder && transform.parent == null)
            {
                Engine.SetAsset(this, false);
                activeSelfFlag = false;
            }
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // Only m_Type0 and m_Type1 are read, so a third type named by Unity's RequireComponent
            // is never added here.
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { r.m_Type0, r.m_Type1 })
                    if (t != null && !typeof(Transform).IsAssignableFrom(t) && GetComponent(t) == null) AddComponent(t);
            if (typeof(Transform).IsAssignableFrom(type)) return _transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb) { Engine.behaviours.Add(mb); Engine.Wake(mb); }
            return c;
        }

        // A placeholder or a scene root answers for an engine component type it lacks with a blank one (a blank child, for any type).
        Component OnDemand(Type type)
        {
            if (!(isPlaceholder || isSceneRoot) || destroyed || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract
                || (type.Assembly != typeof(GameObject).Assembly && !anyComponent)) return null;
            Component c = AddComponent(type);
            if (type.Assembly != typeof(GameObject).Assembly) Placeholder.FillMade(c);
            return c;
        }

        Component Find(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        /// <summary>
        /// Unity returns null when the component is missing; here a placeholder or scene root may
        /// instead return a newly added component from OnDemand, running its Wake.
        /// </summary>
        public Component GetComponent(Type type) => Find(type) ?? OnDemand(type);
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            var stack = new Stack<GameObject>();
            stack.Push(this);
            while (stack.Count > 0)
            {
                GameObject g = stack.Pop();
                yield return g;
                for (int i = g._transform.children.Count - 1; i >= 0; i--)
                {
                    GameObject ch = g._transform.children[i].go;
                    if (includeInactive || ch.activeSelfFlag) stack.Push(ch);
                }
            }
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            foreach (GameObject g in Subtree(includeInactive))
            {
                Component c = g.Find(typeof(T));
                if (c != null) return (T)(object)c;
            }
            return (T)(object)OnDemand(typeof(T));
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
            => Subtree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = _transform; t != null; t = t.parentRef)
                if (t.go.activeInHierarchy && t.go.Find(typeof(T)) is Component c) return (T)(object)c;
            return default;
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (Transform t = _transform; t != null; t = t.parentRef)
                if (includeInactive || t.go.activeInHierarchy) list.AddRange(t.go.GetComponents<T>());
            return list.ToArray();
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentRef;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 _localPosition;
        Quaternion _localRotation = Quaternion.identity;
        Vector3 _localScale = Vector3.one;

        public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
        public Quaternion localRotation { get => _localRotation; set => _localRotation = value; }
        public Vector3 localScale { get => _localScale; set => _localScale = value; }
        public Vector3 localEulerAngles { get => _localRotation.eulerAngles; set => _localRotation = Quaternion.Euler(value); }

        public Transform parent { get => parentRef; set => SetParent(value); }
        public Transform root { get { Transform t = this; while (t.parentRef != null) t = t.parentRef; return t; } }
        public int childCount => children.Count;
        // A scene root or a placeholder holds the children the scene held: blank ones, made when first asked for.
        public Transform GetChild(int index)
        {
            while (index >= children.Count && (go.isPlaceholder || go.isSceneRoot) && !go.destroyed)
                new GameObject("child", go.isAsset) { isPlaceholder = true, anyComponent = true }.transform.SetParent(this, false);
            return children[index];
        }
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 lossyScale => parentRef == null ? _localScale : Vector3.Scale(parentRef.lossyScale, _localScale);

        public Vector3 position
        {
            get => parentRef == null ? _localPosition : parentRef.TransformPoint(_localPosition);
            set => _localPosition = parentRef == null ? value : parentRef.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentRef == null ? _localRotation : parentRef.rotation * _localRotation;
            set => _localRotation = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x != 0f ? v.x / s.x : 0f, s.y != 0f ? v.y / s.y : 0f, s.z != 0f ? v.z / s.z : 0f);
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;
        public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
        }

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentRef) return;
            for (Transform t = p; t != null; t = t.parentRef) if (t == this) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool was = go.activeInHierarchy;
            parentRef?.children.Remove(this);
            parentRef = p;
            p?.children.Add(this);
            if (p != null && p.go.isAsset != go.isAsset) Engine.SetAsset(go, p.go.isAsset);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                _localScale = new Vector3(ps.x != 0f ? scale.x / ps.x : 0f, ps.y != 0f ? scale.y / ps.y : 0f, ps.z != 0f ? scale.z / ps.z : 0f);
            }
            Engine.ActiveChanged(go, was);
        }

        List<Transform> Siblings => parentRef != null ? parentRef.children : null;
        /// <summary>
        /// Unity orders root objects within their scene. In this stub a root has no sibling list,
        /// so GetSiblingIndex gives 0 for every root and SetSiblingIndex does nothing.
        /// </summary>
        public int GetSiblingIndex() => Siblings?.IndexOf(this) ?? 0;
        public void SetSiblingIndex(int index)
        {
            var s = Siblings;
            if (s == null) return;
            s.Remove(this);
            s.Insert(Math.Max(0, Math.Min(index, s.Count)), this);
        }
        public void SetAsFirstSibling() => SetSiblingIndex(0);
        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
    }

    public class RectTransform : Transform
    {
        // The anchored position is the local position's x and y (anchors and pivot are not modelled).
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 offsetMax { get; set; }

        public void GetWorldCorners(Vector3[] corners)
        {
            float w = sizeDelta.x / 2f, h = sizeDelta.y / 2f;
            corners[0] = TransformPoint(new Vector3(-w, -h, 0f));
            corners[1] = TransformPoint(new Vector3(-w, h, 0f));
            corners[2] = TransformPoint(new Vector3(w, h, 0f));
            corners[3] = TransformPoint(new Vector3(w, -h, 0f));
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        /// <summary>
        /// Unity calls Awake and OnEnable on a newly created ScriptableObject; this stub only
        /// constructs it, so neither runs.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }
}
