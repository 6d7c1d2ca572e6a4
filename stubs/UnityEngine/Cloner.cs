// Stand-in for Unity's engine (written from the game's calls): Instantiate's copy and the placeholders that stand for unassigned inspector fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    static class Serial
    {
        internal static readonly Assembly EngineAssembly = typeof(Object).Assembly;
        internal static bool IsEngine(Type t) => t.Assembly == EngineAssembly;

        // Unity's rule: public or [SerializeField], not static, readonly, const or [NonSerialized].
        internal static bool IsSerialized(FieldInfo f)
            => !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized
               && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));

        // A game's own [Serializable] class or struct (not a system collection).
        internal static bool IsPlain(Type t)
            => t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && !t.IsEnum && t != typeof(string)
               && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t) && !IsEngine(t) && !t.FullName.StartsWith("System.");

        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        // Fields of the type and its bases below the engine's base classes.
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                 && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }
    }

    static class Cloner
    {
        static readonly object Skip = new object();

        internal static T Instantiate<T>(T original, Transform parent, bool placed, Vector3 position, Quaternion rotation, bool worldStays = false) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy;
                if (original is ScriptableObject)
                {
                    copy = ScriptableObject.CreateInstance(original.GetType());
                    CopyFields(original, copy, map);
                }
                else
                {
                    copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                    copy.NewId();
                }
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            Engine.Hold();
            try
            {
                GameObject root = CopyTree(src, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
                root.name = src.name + "(Clone)";
                root.transform.position = src.transform.position;
                root.transform.rotation = src.transform.rotation;
                if (parent != null)
                {
                    if (!worldStays) { root.transform.localPosition = src.transform.localPosition; root.transform.localRotation = src.transform.localRotation; }
                    root.transform.SetParent(parent, worldStays);
                }
                if (placed) { root.transform.position = position; root.transform.rotation = rotation; }
                Engine.Wake(root);
            }
            finally { Engine.Release(); }
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, false)
            {
                activeSelfFlag = src.activeSelfFlag, isPlaceholder = src.isPlaceholder, anyComponent = src.anyComponent, tag = src.tag, layer = src.layer
            };
            map[src] = g;
            var st = (RectTransform)src.transform;
            var dt = (RectTransform)g.transform;
            map[st] = dt;
            dt.localPosition = st.localPosition; dt.localRotation = st.localRotation; dt.localScale = st.localScale;
            dt.sizeDelta = st.sizeDelta; dt.offsetMax = st.offsetMax;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.go = g;
                g.components.Add(copy);
                map[c] = copy;
                if (copy is Behaviour b) b.enabledFlag = ((Behaviour)c).enabledFlag;
                if (copy is MonoBehaviour mb) Engine.behaviours.Add(mb);
            }
            foreach (Transform ch in st.children)
            {
                GameObject cg = CopyTree(ch.go, map);
                cg.transform.parentRef = dt;
                dt.children.Add(cg.transform);
            }
            return g;
        }

        // Game types copy their serialized fields; the engine's own components copy all their fields.
        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth = 0)
        {
            foreach (FieldInfo f in Serial.Fields(src.GetType()))
            {
                bool engine = Serial.IsEngine(f.DeclaringType);
                if (engine ? f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType) : !Serial.IsSerialized(f)) continue;
                object v = CopyValue(f.GetValue(src), f.FieldType, map, depth, engine);
                if (v != Skip) f.SetValue(dst, v);
            }
        }

        static object CopyValue(object v, Type type, Dictionary<object, object> map, int depth, bool engine)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (depth > 10) return Skip;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e = CopyValue(a.GetValue(i), t.GetElementType(), map, depth + 1, engine);
                    copy.SetValue(e == Skip ? null : e, i);
                }
                return copy;
            }
            if (Serial.IsList(t))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v)
                {
                    object c = CopyValue(e, t.GetGenericArguments()[0], map, depth + 1, engine);
                    copy.Add(c == Skip ? null : c);
                }
                return copy;
            }
            if (Serial.IsPlain(t))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(t);
                foreach (FieldInfo f in Serial.Fields(t))
                {
                    object fv = f.IsNotSerialized ? null : CopyValue(f.GetValue(v), f.FieldType, map, depth + 1, engine);
                    f.SetValue(copy, fv == Skip ? f.GetValue(v) : fv);
                }
                return copy;
            }
            return Skip;
        }
    }

    // What a scene or prefab would have assigned in the inspector and nobody assigned: blank placeholders.
    class Placeholder
    {
        readonly bool asset;
        readonly Dictionary<Type, Component> scripts = new Dictionary<Type, Component>();
        readonly HashSet<Type> filling = new HashSet<Type>();

        Placeholder(bool asset) { this.asset = asset; }

        // Fills a component a placeholder made on demand.
        internal static void FillMade(Component c) => new Placeholder(c.go.isAsset).Fill(c, c.go);

        // Fills a ScriptableObject read from Resources, as its asset would be.
        internal static void FillAsset(ScriptableObject so) => new Placeholder(true).Fill(so, null);

        // Fills the components of scene roots (asset false) or of a prefab root (asset true).
        internal static void FillAll(IEnumerable<GameObject> roots, bool asset)
        {
            var p = new Placeholder(asset);
            var comps = roots.SelectMany(r => r.components).Where(c => !Serial.IsEngine(c.GetType())).ToList();
            if (asset) foreach (Component c in comps) p.scripts[c.GetType()] = c;
            foreach (Component c in comps) p.Fill(c, c.go);
        }

        void Fill(object target, GameObject owner)
        {
            Type type = target.GetType();
            if (!filling.Add(type)) return;
            foreach (FieldInfo f in Serial.Fields(type))
            {
                // A [HideInInspector] field of a script type holds what the code makes at run time (a screen it instantiates): the scene none.
                if (!Serial.IsSerialized(f) || f.IsDefined(typeof(HideInInspector), false) && typeof(Component).IsAssignableFrom(f.FieldType) && !Serial.IsEngine(f.FieldType)) continue;
                object v = f.GetValue(target);
                // An array the code sized (as long as the scene's) holds placeholders in its empty slots, each its own object;
                // an asset's plain elements get them in the fields it left unassigned.
                if (v is Array a && !a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < a.Length; i++) if (a.GetValue(i) == null) { scripts.Remove(a.GetType().GetElementType()); a.SetValue(Make(a.GetType().GetElementType(), f.Name, owner), i); }
                        else if (Serial.IsPlain(a.GetType().GetElementType())) Fill(a.GetValue(i), owner);
                if (v != null && !f.FieldType.IsValueType) continue;
                if (f.FieldType.IsValueType)
                {
                    if (Serial.IsPlain(f.FieldType)) { Fill(v, owner); f.SetValue(target, v); }
                    continue;
                }
                try
                {
                    object made = Make(f.FieldType, f.Name, owner);
                    if (made != null) f.SetValue(target, made);
                }
                catch (Exception e) { Engine.PrintException(e); }
            }
            filling.Remove(type);
        }

        object Make(Type t, string name, GameObject owner)
        {
            if (t == typeof(string)) return "";
            if (t.IsArray || Serial.IsList(t))
            {
                Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                // A list starts empty, as Unity deserializes it; an array holds one element.
                object one = e.IsValueType || e == typeof(string) || !t.IsArray ? null : Make(e, name, owner);
                IList list = t.IsArray ? Array.CreateInstance(e, one == null ? 0 : 1) : (IList)Activator.CreateInstance(t);
                if (one != null) { if (t.IsArray) list[0] = one; else list.Add(one); }
                return list;
            }
            if (Serial.IsPlain(t))
            {
                if (filling.Contains(t) || t.IsAbstract) return null;
                object o = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                Fill(o, owner);
                return o;
            }
            if (!typeof(Object).IsAssignableFrom(t) || t.IsAbstract) return null;
            if (t == typeof(GameObject)) return Blank(name, owner);
            if (typeof(Component).IsAssignableFrom(t))
            {
                // A prefab shipped under Resources in the field's name is the one the field held.
                if (Resources.LoadShipped(t, ".prefab", name.TrimStart('_')) is Component named) return named;
                if (Serial.IsEngine(t))
                {
                    // A component the object itself carries (listed with it, not a Transform) is the one the scene wired.
                    Component own = owner?.components.FirstOrDefault(c => t.IsInstanceOfType(c) && !(c is Transform));
                    if (own != null) return own;
                    GameObject g = Blank(name, owner);
                    return typeof(Transform).IsAssignableFrom(t) ? g.transform : g.AddComponent(t);
                }
                // Inside a prefab each field holds its own placeholder (the prefab's own components and a cycle aside), never a scene's object.
                bool inPrefab = asset || owner != null && owner.isAsset;
                // A scene's field holds the scene's live object first (not a placeholder made inside a prefab earlier).
                // A scene can't reference another scene's objects: not those an earlier load kept (DontDestroyOnLoad).
                Object live = inPrefab ? null : Engine.LiveObjects.Where(g => g.activeInHierarchy && !g.transform.root.gameObject.dontDestroy)
                    .SelectMany(g => g.components).FirstOrDefault(x => !x.destroyed && t.IsInstanceOfType(x));
                if (live != null) return live;
                foreach (var s in scripts) if (t.IsAssignableFrom(s.Key) && s.Value && !(inPrefab && s.Value.go.isPlaceholder && !filling.Contains(s.Key))) return s.Value;
                // A field the game names prefab… holds the prefab shipped under Resources in the script's name, if there is one.
                if (name.StartsWith("prefab", StringComparison.OrdinalIgnoreCase) && Resources.LoadShipped(t, ".prefab") is Component shipped) return shipped;
                // A script no live object carries is a prefab's: an asset, live once instantiated or shown
                // (one a prefab-like placeholder holds is inside that prefab: its child, copied with it;
                // not one in a field the game names prefab…, which is a prefab of its own that the code instantiates).
                bool part = (asset || owner != null && owner.isAsset) && !name.StartsWith("prefab", StringComparison.OrdinalIgnoreCase);
                GameObject sg = Blank(t.Name, part ? owner : null, true);
                Component c = sg.AddComponent(t);
                scripts[t] = c;
                Fill(c, sg);
                return c;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(t))
            {
                var shipped = (ScriptableObject)Resources.LoadShipped(t);
                if (shipped != null) return shipped;
                var so = ScriptableObject.CreateInstance(t);
                so.name = name;
                if (!Serial.IsEngine(t)) Fill(so, owner);
                return so;
            }
            var blank = (Object)Activator.CreateInstance(t, true);
            blank.name = name;
            return blank;
        }

        // A blank placeholder object: a child of the owner, or a root of the scene.
        GameObject Blank(string name, GameObject owner, bool prefab = false)
        {
            var g = new GameObject(name, asset || prefab) { isPlaceholder = true };
            if (owner != null) g.transform.SetParent(owner.transform, false);
            Engine.Wake(g);
            return g;
        }
    }
}
