/*
 * Init only runs the base setup and removal does nothing, so this buff adds no behavior of its
 * own.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 霸体Buff
/// </summary>
public class Buff_SuperArmor : Buff
{
    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
    }

    protected override void OnRemove()
    {
    }
}
