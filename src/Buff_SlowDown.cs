/*
 * Sets the target's slow-down rate from the buff value read as a percentage, so 30 becomes 0.3.
 * Removal resets the rate to zero.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_SlowDown : Buff
{
    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        character_goal.SlowDownRate = buffInfo.BuffData.value/100f;
    }

    protected override void OnRemove()
    {
        character_goal.SlowDownRate = 0;
    }
}
