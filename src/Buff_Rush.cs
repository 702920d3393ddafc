/*
 * Waits buffData.value seconds and then raises the target's forward speed by that same value. It
 * also adds to the target a Buff_FirstAttackAward built from the buff data stored under "key".
 * Removal takes the speed back off only if the wait finished, which buffEffect records.
 */
using System.Collections;
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_Rush: Buff
{
    bool buffEffect;
    /// <summary>
    /// 初始化buff
    /// </summary>
    /// <param name="buffInfo"></param>
    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        buffEffect = false;
        base.StopAllCoroutines();
        base.StartCoroutine(WaitForSecond());
    }

    protected override void OnRemove()
    {
        if (buffEffect)
        {
            character_goal.CharacterData.speed_forward -= buffData.value;
        }
    }

    IEnumerator WaitForSecond()
    {
        yield return Yielders.GetWaitForSeconds(buffData.value);
        character_goal.CharacterData.speed_forward += buffData.value;
        character_goal.gameObject.AddComponent<Buff_FirstAttackAward>().Init(new BuffInfo(StrategyGameData.Instance.attackDataConfig.buffDataDictionary["key"]), character_goal, character_goal);
        buffEffect = true;
    }
}
