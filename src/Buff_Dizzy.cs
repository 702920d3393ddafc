/*
 * Stuns the target. Init sets its state to dizzy, draws the dizzy particle one sorting order above
 * the character, and stops its attack and animation coroutines. Each late update shows the
 * particle only while the target is grounded and not dead. Removal hides the particle and resumes
 * the interrupted attack unless a freeze buff is also present.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_Dizzy : Buff
{
    private GameObject dizzyParticle;
    /// <summary>
    /// 初始化buff
    /// </summary>
    /// <param name="buffInfo"></param>
    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        character_goal.State = CharacterState.BUFF_DIZZY;
        dizzyParticle = character_goal.DizzyParticle.gameObject;
        character_goal.DizzyParticle.sortingOrder = character_goal.SortingOrder + 1;
        // 停止攻击与动画过度
        if (character_goal.Attacks != null)
        {
            character_goal.Attacks.StopAllCoroutines();
        }
        character_goal.AnimationBridge.StopAllCoroutines();
    }
    protected override void OnRemove()
    {
        dizzyParticle.SetActive(false);
        //后摇回前摇
        if (!character_goal.ContainsBuff(BuffType.Buff_Freeze) && character_goal.Attacks != null)
        {
            //防止misstime延迟                
            character_goal.Attacks.AddCD(Time.deltaTime);
            // Ends the interrupted attack but keeps its cooldown running. This step is skipped
            // while a freeze buff remains, because Buff_Freeze's removal runs the same resume
            // step.
            character_goal.Attacks.FinishAttackWithoutResetCD();
        }
    }
    protected override void DoLateUpdate()
    {
        if (character_goal.Grounded && character_goal.State != CharacterState.DEAD)
        {
            dizzyParticle.SetActive(true);
        }
        else
        {
            dizzyParticle.SetActive(false);
        }
    }
}
