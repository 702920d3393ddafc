/*
 * Multiplies the target's final damage by a coefficient. The coefficient comes from the buff
 * info's overridden value when OverrideValue is set and from the buff data otherwise. While the
 * buff is active, an effect object is shown under the target's CrazyPoint.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_FinalDamageChange : Buff
{
    private float coefficientValue;
    private GameObject crazyEffect;
    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        if (buffInfo.OverrideValue == true)
        {
            coefficientValue = buffInfo.OverridedValue;
        }
        else
        {
            coefficientValue = buffInfo.BuffData.value;
        }
        // Only the first buff instantiates the prefab. Later buffs reuse the first child of the
        // transform named CrazyPoint, so a character holds one effect instance.
        if (character_goal.CrazyPoint.childCount == 0)
        {
            crazyEffect = Object.Instantiate(Resources.Load("Particle/Prefab/jnb_100131") as GameObject, character_goal.CrazyPoint);
            crazyEffect.transform.ResetTransform(Space.Self);
        }
        else
        {
            crazyEffect = character_goal.transform.FindDeepChild("CrazyPoint").GetChild(0).gameObject;
        }
        crazyEffect.SetActive(true);
    }

    /// <summary>
    /// 计算最终伤害
    /// </summary>
    /// <param name="damage"></param>
    /// <returns></returns>
    public float CalculateDamage(float damage)
    {
        // Example: a coefficient of 1.5 turns 200 damage into 300.
        return damage * coefficientValue;
    }
    protected override void OnRemove()
    {
        base.OnRemove();
        // The effect is hidden rather than destroyed, so a later buff can find and reuse it.
        crazyEffect.SetActive(false);
    }
}
