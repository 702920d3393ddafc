/*
 * Accumulates the seconds since Init, adding each frame's deltaTime in DoUpdate. Init resets the
 * total to zero. CalculateDamage returns the damage as given.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 最终伤害改变，由时间决定
/// </summary>
public class Buff_FinalDamageChange_Time : Buff
{
    private float accumulatedTime;

    public float CalculateDamage(Character beHurtCharacter, float damage)
    {
        return damage;
    }

    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        accumulatedTime = 0f;
    }

    protected override void DoUpdate()
    {
        accumulatedTime += Time.deltaTime;
    }
}
