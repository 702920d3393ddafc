// Part of the Unity stand-in (no Unity counterpart class): which fields Unity serializes, the deep
// copy that Instantiate makes of them, and the defaults Unity gives serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Public or [SerializeField] instance fields, base classes included; the stand-in's own
        // component types serialize every field that is not [NonSerialized].
        internal static FieldInfo[] Fields(Type type)
        {
            if (s_Fields.TryGetValue(type, out var cached)) return cached;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    bool own = t.Assembly == typeof(Object).Assembly;
                    if (!own && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!own && !IsSerializableType(f.FieldType)) continue;
                    list.Add(f);
                }
            return s_Fields[type] = list.ToArray();
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            // Arrays of arrays and lists of lists pass here because the element check recurses;
            // Unity does not serialize such nested containers.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (t.IsGenericType || t.IsAbstract || t.IsInterface) return false;
            return t.IsValueType && t.Namespace == "UnityEngine" || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        // Unity never leaves a serialized list, array, string or nested class null.
        internal static void InitDefaults(object target, int depth = 0)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                object v = null;
                if (t == typeof(string)) v = "";
                else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
                else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null && IsSerializableType(t))
                {
                    v = Activator.CreateInstance(t);
                    InitDefaults(v, depth + 1);
                }
                if (v != null) f.SetValue(target, v);
            }
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
                f.SetValue(to, Copy(f.GetValue(from), map, 0));
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            // Structs are returned as they are, so a class object held in a serializable struct
            // stays shared between original and copy, whereas Unity's Instantiate gives the copy
            // its own.
            if (t.IsPrimitive || t.IsEnum || v is string || t.IsValueType) return v;
            if (depth > 10) return null;
            if (v is Array a)
            {
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return r;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList r = (IList)Activator.CreateInstance(t);
                foreach (object e in list) r.Add(Copy(e, map, depth + 1));
                return r;
            }
            if (!IsSerializableType(t)) return v;
            object c = Activator.CreateInstance(t, true);
            foreach (FieldInfo f in Fields(t)) f.SetValue(c, Copy(f.GetValue(v), map, depth + 1));
            return c;
        }
    }
}
