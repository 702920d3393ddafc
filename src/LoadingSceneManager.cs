/*
 * Stores its handler in the loadEvent of the object that Create returns. Only LOAD_SUCCESS leads
 * to the home scene load; the other event types pass without effect.
 */
using UnityEngine;
using ZendaRa;

/// <summary>
/// 加载场景：创建框架，加载完成后进入主场景
/// </summary>
public class LoadingSceneManager : MonoBehaviour
{
    void Start()
    {
        ZendaRa.ZendaRaFramework.Create("Prefab/Framework").loadEvent = LoadEventSuccess;
    }

    void LoadEventSuccess(LoadEvenetType obj)
    {
        if (obj == LoadEvenetType.LOAD_SUCCESS)
        {
            SMSceneManager.Instance.LoadScreen(SceneType.HOMESCENE);
        }
    }
}
