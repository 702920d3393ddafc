/*
 * Kills the target outright with probability buffData.value. Init draws a number in [0, 1], and
 * when it is below that value it sets blood to zero and calls the hurt box's Damage. A value of
 * 0.3 kills about three times in ten.
 */
using UnityEngine;

/// <summary>
/// 即死Buff
/// </summary>
public class Buff_ImmediatelyDie : ZendaRa.StrategyGameKit.Buff
{
    private float ran;
    /// <summary>
    /// 初始化buff
    /// </summary>
    /// <param name="buffInfo"></param>
    public override void Init(BuffInfo buffInfo, ZendaRa.StrategyGameKit.Character character_causer, ZendaRa.StrategyGameKit.Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        ran = Random.Range(0f, 1f);
        if (ran < buffData.value)
        {
            character_goal.Blood = 0;
            character_goal.CharacterHurtBox.Damage();
        }
    }
}
