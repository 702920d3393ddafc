/*
 * Building AI: Init gives the unit super armor plus anti-dizzy and anti-freeze buffs through
 * BuffSystem. Every other override only forwards to AI, so sensing, decisions and damage handling
 * all come from the base class.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class BaseBuildingAI : AI
{
    #region Properties

    public override CharacterPart DamagePart { get => base.DamagePart; set => base.DamagePart = value; }
    public override Character CurrentTarget { get => base.CurrentTarget; set => base.CurrentTarget = value; }

    #endregion

    #region Methods

    public override void Init(Character character)
    {
        base.Init(character);

        //赋予自己无伤buff
        BuffInfo buff = new BuffInfo(new BuffData(BuffType.Buff_SuperArmor));
        // The building is both the causer and the goal of each buff, and a new BuffInfo is built
        // for each of the three.
        BuffSystem.GetInstance().AddSingleBuff(buff, character, character);
        //赋予自己眩晕反制
        buff = new BuffInfo(new BuffData(BuffType.Buff_AntiDizzy));
        BuffSystem.GetInstance().AddSingleBuff(buff, character, character);
        //赋予自己冰冻反制
        buff = new BuffInfo(new BuffData(BuffType.Buff_AntiFreeze));
        BuffSystem.GetInstance().AddSingleBuff(buff, character, character);
    }

    public override bool Sense()
    {
        return base.Sense();
    }


    public override bool UpdateTimer()
    {
        return base.UpdateTimer();
    }

    public override CharacterState Decide()
    {
        return base.Decide();
    }

    public override void Damaged(DamageInfo info)
    {
        base.Damaged(info);
    }

    public override void Killed(DamageInfo info)
    {
        base.Killed(info);
    }

    public override void OnGameWin(object sender, System.EventArgs e)
    {
        base.OnGameWin(sender, e);
    }

    public override void OnGameFail(object sender, System.EventArgs e)
    {
        base.OnGameFail(sender, e);
    }
    #endregion
}
