// Part of the Unity stand-in (no Unity counterpart class): turns the JSON files under src/Resources
// into prefabs and ScriptableObject assets (format in DESIGN.md), and hands out blank placeholder
// art assets by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Loads JSON assets. A root with "type" and no "components" becomes a ScriptableObject; any
    /// other root becomes a GameObject tree. Every component is attached while the tree is built,
    /// and its fields are filled only once the whole tree exists, so a {"ref": path} can reach any
    /// object in the prefab. Read converts each value by the field's type: arrays fill vectors,
    /// colours and rects, with missing entries 0 and colour alpha 1. Enum names may be joined by
    /// '|'. Object values come from a ref, from Resources.Load, or from a placeholder cached by
    /// type and name. FindType caches its answer and tries the full name, then an Object type's
    /// short name, then any short name; it throws when none or several types match. An unknown
    /// field only logs a warning.
    /// </summary>
    internal static class JsonAssets
    {
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        static readonly Dictionary<(Type, string), Object> s_Placeholders = new Dictionary<(Type, string), Object>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static bool IsArt(Type t) => typeof(Object).IsAssignableFrom(t) && t != typeof(Object) && t != typeof(GameObject)
            && !typeof(Component).IsAssignableFrom(t) && !typeof(ScriptableObject).IsAssignableFrom(t);

        internal static Object Placeholder(Type t, string name)
        {
            if (!s_Placeholders.TryGetValue((t, name), out var o))
            {
                o = (Object)Activator.CreateInstance(t, true);
                o.name = name;
                s_Placeholders[(t, name)] = o;
            }
            return o;
        }

        internal static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out var t)) return t;
            var all = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } });
            var found = all.Where(x => x.FullName == name).ToList();
            if (found.Count == 0) found = all.Where(x => x.Name == name && typeof(Object).IsAssignableFrom(x)).ToList();
            if (found.Count == 0) found = all.Where(x => x.Name == name).ToList();
            if (found.Count != 1) throw new Exception($"Resources: type '{name}' is {(found.Count == 0 ? "unknown" : "ambiguous")}");
            return s_Types[name] = found[0];
        }

        internal static Object LoadAsset(string json, string name)
        {
            using var doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            JsonElement root = doc.RootElement;
            if (root.TryGetProperty("type", out var typeName) && !root.TryGetProperty("components", out _))
            {
                var so = ScriptableObject.CreateInstance(FindType(typeName.GetString()));
                so.name = name;
                ApplyFields(so, root, null);
                return so;
            }
            var pending = new List<(object, JsonElement)>();
            GameObject go = Build(root, null, pending);
            foreach (var (target, element) in pending) ApplyFields(target, element, go);
            return go;
        }

        static GameObject Build(JsonElement e, Transform parent, List<(object, JsonElement)> pending)
        {
            var go = new GameObject(e.TryGetProperty("name", out var n) ? n.GetString() : "GameObject", true);
            if (parent != null) { go.transform.m_Parent = parent; parent.m_Children.Add(go.transform); }
            if (e.TryGetProperty("tag", out var tag) && tag.GetString() != "") go.m_Tag = tag.GetString();
            if (e.TryGetProperty("layer", out var layer)) go.m_Layer = layer.ValueKind == JsonValueKind.Number ? layer.GetInt32() : LayerMask.NameToLayer(layer.GetString());
            if (e.TryGetProperty("active", out var active)) go.m_Active = active.GetBoolean();
            if (e.TryGetProperty("position", out var pos)) go.transform.m_LocalPosition = (Vector3)Read(pos, typeof(Vector3), null);
            if (e.TryGetProperty("rotation", out var rot)) go.transform.m_LocalRotation = rot.ValueKind == JsonValueKind.Number ? Quaternion.Euler(0, 0, rot.GetSingle()) : Quaternion.Euler((Vector3)Read(rot, typeof(Vector3), null));
            if (e.TryGetProperty("scale", out var scale)) go.transform.m_LocalScale = (Vector3)Read(scale, typeof(Vector3), null);
            if (e.TryGetProperty("components", out var comps))
                foreach (JsonElement c in comps.EnumerateArray())
                    pending.Add((go.AttachNew(FindType(c.GetProperty("type").GetString())), c));
            if (e.TryGetProperty("children", out var children))
                foreach (JsonElement c in children.EnumerateArray()) Build(c, go.transform, pending);
            return go;
        }

        internal static void ApplyFields(object target, JsonElement e, GameObject root)
        {
            Type type = target.GetType();
            foreach (JsonProperty p in e.EnumerateObject())
            {
                if (p.Name == "type") continue;
                FieldInfo f = null;
                for (Type t = type; t != null && f == null; t = t.BaseType) f = t.GetField(p.Name, Flags | BindingFlags.DeclaredOnly);
                if (f != null) { f.SetValue(target, Read(p.Value, f.FieldType, root)); continue; }
                PropertyInfo pi = type.GetProperty(p.Name, Flags);
                if (pi != null && pi.CanWrite) { pi.SetValue(target, Read(p.Value, pi.PropertyType, root)); continue; }
                Debug.LogWarning($"Resources: {type.Name} has no field '{p.Name}'");
            }
        }

        static float F(JsonElement a, int i) => a.GetArrayLength() > i ? a[i].GetSingle() : 0;

        internal static object Read(JsonElement e, Type t, GameObject root)
        {
            if (e.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t.IsEnum)
                return e.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, e.GetInt64()) : Enum.Parse(t, e.GetString().Replace('|', ','), true);
            if (t == typeof(bool)) return e.GetBoolean();
            if (t.IsPrimitive) return Convert.ChangeType(e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText(), t, CultureInfo.InvariantCulture);
            if (t == typeof(Vector2)) return new Vector2(F(e, 0), F(e, 1));
            if (t == typeof(Vector3)) return new Vector3(F(e, 0), F(e, 1), F(e, 2));
            if (t == typeof(Vector4)) return new Vector4(F(e, 0), F(e, 1), F(e, 2), F(e, 3));
            if (t == typeof(Color)) return new Color(F(e, 0), F(e, 1), F(e, 2), e.GetArrayLength() > 3 ? F(e, 3) : 1);
            if (t == typeof(Rect)) return new Rect(F(e, 0), F(e, 1), F(e, 2), F(e, 3));
            if (t == typeof(Quaternion)) return Quaternion.Euler(F(e, 0), F(e, 1), F(e, 2));
            if (t == typeof(LayerMask))
                return e.ValueKind == JsonValueKind.Number ? (LayerMask)e.GetInt32() : (LayerMask)LayerMask.GetMask(e.EnumerateArray().Select(x => x.GetString()).ToArray());
            if (t.IsArray)
            {
                var items = e.EnumerateArray().ToList();
                Array a = Array.CreateInstance(t.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) a.SetValue(Read(items[i], t.GetElementType(), root), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement x in e.EnumerateArray()) list.Add(Read(x, t.GetGenericArguments()[0], root));
                return list;
            }
            if (typeof(Object).IsAssignableFrom(t)) return ReadObject(e, t, root);
            object o = Activator.CreateInstance(t, true);
            Serialization.InitDefaults(o);
            ApplyFields(o, e, root);
            return o;
        }

        static Object ReadObject(JsonElement e, Type t, GameObject root)
        {
            if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty("ref", out var r))
            {
                Transform found = r.GetString() == "" || r.GetString() == "." ? root.transform : root.transform.Find(r.GetString());
                if (found == null) throw new Exception($"Resources: no object '{r.GetString()}' in prefab {root.name}");
                if (t == typeof(GameObject) || t == typeof(Object)) return found.gameObject;
                return found.gameObject.GetComponent(t) ?? throw new Exception($"Resources: no {t.Name} on '{r.GetString()}' in prefab {root.name}");
            }
            string s = e.GetString();
            if (t == typeof(GameObject)) return Resources.Load<GameObject>(s) ?? throw new Exception($"Resources: no prefab '{s}'");
            if (typeof(Component).IsAssignableFrom(t) || typeof(ScriptableObject).IsAssignableFrom(t)) return Resources.Load(s, t);
            return Placeholder(t, s);
        }
    }
}
