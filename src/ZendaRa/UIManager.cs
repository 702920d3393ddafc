/*
 * Maps view names to prefab paths and keeps one live instance of each view under the scene's
 * UIRoot. GetUIType probes the folders once per name and caches the result for the rest of the
 * run. GetSingleUI reuses a live instance or else instantiates the prefab, so Init must run in
 * each scene before any view is requested.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// 界面管理：按界面名加载 Resources/View 下的预制体，实例化到 UIRoot 下，每个实例只 InitOnce 一次；
    /// 界面自己销毁后，下次取用时重新创建
    /// </summary>
    public class UIManager : Singleton<UIManager>
    {
        /// <summary>
        /// 界面预制体所在的目录，按顺序查找
        /// </summary>
        private static readonly string[] viewFolders = { "View/", "View/HomeScene/", "View/FightScene/", "View/Common/" };

        /// <summary>
        /// The name-to-path cache. Init leaves it intact, so a path found once is kept across
        /// scenes.
        /// </summary>
        private readonly Dictionary<string, UIType> uiTypeDictionary = new Dictionary<string, UIType>();
        private readonly Dictionary<string, BaseView> viewDictionary = new Dictionary<string, BaseView>();
        private Transform uiRoot;

        /// <summary>
        /// 进入场景时调用：销毁并丢弃之前的界面，找到本场景的 UIRoot
        /// </summary>
        public void Init()
        {
            foreach (BaseView view in viewDictionary.Values)
            {
                // An entry whose view was already destroyed compares equal to null under Unity's
                // overloaded equality, so it is skipped.
                if (view != null)
                {
                    Object.Destroy(view.gameObject);
                }
            }
            viewDictionary.Clear();
            // The loaded scene must contain an object tagged UIRoot; without one, FindWithTag
            // gives null and reading transform throws.
            uiRoot = GameObject.FindWithTag("UIRoot").transform;
        }

        public UIType GetUIType(string name)
        {
            UIType uiType;
            if (!uiTypeDictionary.TryGetValue(name, out uiType))
            {
                // This path is used when no folder holds the prefab; for example, Login gives
                // View/Login.
                string path = viewFolders[0] + name;
                foreach (string folder in viewFolders)
                {
                    if (Resources.Load<GameObject>(folder + name) != null)
                    {
                        path = folder + name;
                        break;
                    }
                }
                uiType = new UIType(name, path);
                uiTypeDictionary.Add(name, uiType);
            }
            return uiType;
        }

        /// <summary>
        /// 取界面实例，没有（或已销毁）时创建
        /// </summary>
        public BaseView GetSingleUI(UIType uiType)
        {
            BaseView view;
            // A destroyed view fails the null check, so the view is rebuilt and its entry is
            // replaced below.
            if (viewDictionary.TryGetValue(uiType.Name, out view) && view != null)
            {
                return view;
            }
            GameObject go = Object.Instantiate(Resources.Load<GameObject>(uiType.Path), uiRoot, false);
            go.name = uiType.Name;
            view = go.GetComponent<BaseView>();
            viewDictionary[uiType.Name] = view;
            // Runs only when an instance is created, never when one is reused.
            view.InitOnce();
            return view;
        }
    }
}
