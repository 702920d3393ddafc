/*
 * Pools instances by resource path. GetObjectFromPool takes the last idle instance and preloads a
 * batch when none is left. ReturnObjectToPool hides an instance and parents it under an inactive
 * root that is created lazily. pathDictionary records the path of every instance the pool made, so
 * only those can go back to a pool, and any PoolObject components are told whether their object is
 * pooled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ZendaRa
{
    /// <summary>
    /// 对象池：按资源路径缓存实例。取出时从池里拿一个闲置实例（没有就按 preloadCount 一次实例化几个），
    /// 回收时隐藏并挂回池的根物体下。池的根物体属于当前场景，切换场景后调用 ClearPool
    /// </summary>
    public class ResourceManager : Singleton<ResourceManager>
    {
        /// <summary>
        /// inPrefabFolder 为 true 时资源路径相对的目录
        /// </summary>
        public const string PrefabFolder = "Prefab/";

        /// <summary>
        /// 每个路径的闲置实例
        /// </summary>
        private readonly Dictionary<string, List<GameObject>> poolDictionary = new Dictionary<string, List<GameObject>>();

        /// <summary>
        /// 池创建的每个实例对应的路径
        /// </summary>
        private readonly Dictionary<GameObject, string> pathDictionary = new Dictionary<GameObject, string>();

        private Transform poolRoot;

        /// <summary>
        /// 闲置实例的父物体，本身隐藏，所以新实例化的物体在取出之前不会 Awake
        /// </summary>
        private Transform PoolRoot
        {
            get
            {
                // Unity's null check treats a root destroyed by a scene change as null, so a new
                // root is created on the next use.
                if (poolRoot == null)
                {
                    GameObject root = new GameObject("ResourcePool");
                    // The root is made inactive before any child is instantiated under it.
                    root.SetActive(false);
                    poolRoot = root.transform;
                }
                return poolRoot;
            }
        }

        /// <summary>
        /// 从池里取一个实例，放到场景根下，按 active 显示或隐藏
        /// </summary>
        /// <param name="resPath">Resources 下的预制体路径</param>
        /// <param name="active">取出后是否显示</param>
        /// <param name="preloadCount">池空时一次实例化的个数</param>
        /// <param name="componentType">实例上没有时添加的组件</param>
        /// <param name="inPrefabFolder">路径相对 Prefab/ 目录</param>
        public GameObject GetObjectFromPool(string resPath, bool active, int preloadCount = 1, Type componentType = null, bool inPrefabFolder = false)
        {
            // Pools are keyed by the final path, so "Hero" with inPrefabFolder shares a pool with
            // a plain request for "Prefab/Hero".
            string path = inPrefabFolder ? PrefabFolder + resPath : resPath;
            List<GameObject> pool;
            if (!poolDictionary.TryGetValue(path, out pool))
            {
                pool = new List<GameObject>();
                poolDictionary.Add(path, pool);
            }
            // 被别处销毁的实例不再使用
            pool.RemoveAll(go => go == null);
            // Preload always adds at least one instance, so the index below is valid. Example:
            // with preloadCount 5, five are made, one is handed out and four stay idle.
            if (pool.Count == 0)
            {
                Preload(path, pool, preloadCount, componentType);
            }
            // Taking from the end makes removal cheap and hands out the most recently returned
            // instance first.
            GameObject obj = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
            SetPooled(obj, false);
            // The instance is detached to the scene root; callers set their own parent and
            // position after this call.
            obj.transform.SetParent(null, false);
            // An instance preloaded under the inactive root first runs Awake here, if active is
            // true.
            obj.SetActive(active);
            return obj;
        }

        /// <summary>
        /// 回收到池里；不是池创建的物体直接销毁
        /// </summary>
        public void ReturnObjectToPool(GameObject obj)
        {
            if (obj == null)
            {
                return;
            }
            string path;
            if (!pathDictionary.TryGetValue(obj, out path))
            {
                Object.Destroy(obj);
                return;
            }
            List<GameObject> pool = poolDictionary[path];
            // A second return of the same instance is ignored, so it cannot be handed out to two
            // callers.
            if (pool.Contains(obj))
            {
                return;
            }
            SetPooled(obj, true);
            obj.SetActive(false);
            // Local transform values are kept under the root, not world values.
            obj.transform.SetParent(PoolRoot, false);
            pool.Add(obj);
        }

        /// <summary>
        /// 销毁所有闲置实例并清空池
        /// </summary>
        public void ClearPool()
        {
            // Only the idle instances under the root are destroyed. Instances still in use stay
            // alive, but once pathDictionary is cleared a later return destroys them.
            if (poolRoot != null)
            {
                Object.Destroy(poolRoot.gameObject);
            }
            poolRoot = null;
            poolDictionary.Clear();
            pathDictionary.Clear();
        }

        private void Preload(string path, List<GameObject> pool, int preloadCount, Type componentType)
        {
            GameObject prefab = Resources.Load<GameObject>(path);
            // Mathf.Max makes a preloadCount of 0 or less still create one instance.
            for (int i = 0; i < Mathf.Max(preloadCount, 1); i++)
            {
                GameObject obj = Object.Instantiate(prefab, PoolRoot, false);
                if (componentType != null && obj.GetComponent(componentType) == null)
                {
                    obj.AddComponent(componentType);
                }
                obj.SetActive(false);
                SetPooled(obj, true);
                pathDictionary.Add(obj, path);
                pool.Add(obj);
            }
        }

        private static void SetPooled(GameObject obj, bool isPooled)
        {
            // Every PoolObject on the object itself gets the flag; components on its children are
            // left alone.
            foreach (PoolObject poolObject in obj.GetComponents<PoolObject>())
            {
                poolObject.isPooled = isPooled;
            }
        }
    }
}
