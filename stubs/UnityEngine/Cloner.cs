// Part of the Unity stand-in (no Unity counterpart class): Instantiate's deep copy of a hierarchy.
// Serialized fields are copied, references inside the copied hierarchy point at the copies, and
// the copy's messages run once it is whole.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Builds the copy in two passes: CloneTree first creates the objects and their live components
    /// and maps each original to its copy, then fields are copied through that map so that
    /// references inside the hierarchy land on the copies; the root is parented and placed before
    /// it is activated.
    /// </summary>
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                Serialization.CopyFields(so, copy, new Dictionary<Object, Object>());
                copy.name = so.name + "(Clone)";
                return copy;
            }
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(src, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform))
                    Serialization.CopyFields(c, pair.Value, map);
            root.name = src.name + "(Clone)";
            Transform rt = root.transform;
            rt.SetParentRaw(parent);
            if ((parent == null || worldPositionStays) && !src.m_IsAsset)
            {
                rt.position = src.transform.position;
                rt.rotation = src.transform.rotation;
            }
            if (position.HasValue) rt.position = position.Value;
            if (rotation.HasValue) rt.rotation = rotation.Value;
            if (root.activeInHierarchy) Engine.Activate(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true);
            go.m_Tag = src.m_Tag;
            go.m_Layer = src.m_Layer;
            go.m_Active = src.m_Active;
            if (src.transform is RectTransform) go.transform.BecomeRect();
            Transform st = src.transform, t = go.transform;
            Serialization.CopyFields(st, t, map);
            map[src] = go;
            map[st] = t;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.m_Children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.m_Parent = t;
                t.m_Children.Add(cc.transform);
            }
            go.m_IsAsset = false;
            return go;
        }
    }
}
