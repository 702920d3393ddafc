/*
 * Removes itself once the target has attacked. Init records the target's attack counter, and each
 * late update compares the current count against it. When the count has grown, the buff takes
 * itself out of the target's buff list and destroys its own component. CalculateDamageChange
 * returns the damage as given.
 */
using UnityEngine;

/// <summary>
/// 首次攻击获得一个buff
/// </summary>
public class Buff_FirstAttackAward : ZendaRa.StrategyGameKit.Buff
{
    private int initAttackCount;

    public float CalculateDamageChange(float damage)
    {
        return damage;
    }

    public override void Init(BuffInfo buffInfo, ZendaRa.StrategyGameKit.Character character_causer, ZendaRa.StrategyGameKit.Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        if (character_goal.Attacks != null)
        {
            initAttackCount = character_goal.Attacks.AttackCount;
        }
        base.StopAllCoroutines();
    }

    protected override void DoLateUpdate()
    {
        if (character_goal.Attacks != null)
        {
            if ((character_goal.Attacks.AttackCount - initAttackCount) > 0)
            {
                character_goal.BuffList.Remove(this);
                Destroy(this);
            }
        }
    }
}
