/*
 * Scales damage by the distance from the causer's born position to the hurt character, as damage ×
 * distance × 0.1. For example, 100 damage at distance 20 becomes 200, and any distance under 10
 * reduces damage. The call also records the last hurt character passed in.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 最终伤害改变，由距离决定
/// </summary>
public class Buff_FinalDamageChange_Distance : Buff
{
    private const float damageFactor = 0.1f;
    private float distance;
    public Character BeHurtCharacter { get; private set; }
    /// <summary>
    /// 计算最终伤害
    /// </summary>
    /// <param name="beHurtCharacter"></param>
    /// <param name="damage"></param>
    /// <returns></returns>
    public float CalculateDamage(Character beHurtCharacter, float damage)
    {
        BeHurtCharacter = beHurtCharacter;
        distance = (character_causer.BornPosition - beHurtCharacter.transform.position).magnitude;
        return damage * distance * damageFactor;
    }
}
