/*
 * While the buff lasts, the target's 2D collider is made a trigger so it passes through other
 * colliders. Removal sets isTrigger back to false.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_PassThrough : Buff
{
    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        character_goal.Collider2D.isTrigger = true;
    }

    protected override void OnRemove()
    {
        character_goal.Collider2D.isTrigger = false;
    }
}
