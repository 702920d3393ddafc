/*
 * Holds which team a skill's collision box attacks; SceneController sets it through Init right
 * after creating the box.
 */
using ZendaRa;
using ZendaRa.StrategyGameKit;
using UnityEngine;

/// <summary>
/// 技能攻击盒子类
/// </summary>
public class SkillController : MonoBehaviour
{
    //盒子攻击的是敌方还是我方
    [HideInInspector]
    public AttackTeamType attackTeamType;

    public SkillController(){}

    /// <summary>
    /// 生成技能碰撞盒子
    /// </summary>
    public void Init(AttackTeamType attackTeamType)
    {
        this.attackTeamType = attackTeamType;
    }
}
