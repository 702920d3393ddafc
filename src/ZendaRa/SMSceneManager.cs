/*
 * Loads one of two fixed scenes by name for a SceneType through Unity's SceneManager, and is
 * reached as a lazily created singleton.
 */
using UnityEngine.SceneManagement;

namespace ZendaRa
{
    /// <summary>
    /// 场景切换：场景在本帧结束时加载，调用之后设置的状态仍然生效
    /// </summary>
    public class SMSceneManager : Singleton<SMSceneManager>
    {
        public void LoadScreen(SceneType sceneType)
        {
            // Any other SceneType value matches no case and loads nothing.
            switch (sceneType)
            {
                case SceneType.HOMESCENE:
                    SceneManager.LoadScene("HomeScene");
                    break;
                case SceneType.FIGHTSCENE:
                    SceneManager.LoadScene("FightScene");
                    break;
            }
        }
    }
}
