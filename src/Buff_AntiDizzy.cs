/*
 * Buff with no logic of its own: Init runs only the base setup, and removal does nothing.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_AntiDizzy : Buff
{
    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
    }

    protected override void OnRemove()
    {
    }
}
