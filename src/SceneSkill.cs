using UnityEngine;
using DG.Tweening;


//技能
public class SceneSkill : MonoBehaviour
{
    /// <summary>
    /// Unity creates MonoBehaviours itself; this constructor does nothing.
    /// </summary>
    public SceneSkill(){}
    // Use this for initialization
    /// <summary>
    /// 初始化
    /// </summary>
    public void Initialzation()
    {
    }
}
