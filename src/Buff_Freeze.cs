/*
 * Freezes the target. Init sets the frozen state, shows the freeze sprite two sorting orders above
 * the character, stops the animation and attack coroutines, and pauses the animation. Removal
 * hides the sprite, unpauses the animation and resumes the attack unless a dizzy buff is present.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_Freeze : Buff
{
    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);
        //对方不可操作
        character_goal.State = CharacterState.BUFF_FROZEN;
        //对方冻住
        character_goal.FrezzeSprite.gameObject.SetActive(true);
        // The +2 keeps the freeze sprite above the dizzy particle, which Buff_Dizzy places at +1.
        character_goal.FrezzeSprite.sortingOrder = character_goal.SortingOrder + 2;
        character_goal.AnimationBridge.StopAllCoroutines();
        if (character_goal.Attacks != null)
        {
            character_goal.Attacks.StopAllCoroutines();
        }
        character_goal.AnimationBridge.Pause();
    }

    protected override void OnRemove()
    {
        character_goal.FrezzeSprite.gameObject.SetActive(false);
        character_goal.AnimationBridge.UnPause();
        // 攻击起来
        if (!character_goal.ContainsBuff(BuffType.Buff_Dizzy) && character_goal.Attacks != null)
        {
            //防止misstime延迟                
            character_goal.Attacks.AddCD(Time.deltaTime);
            character_goal.Attacks.FinishAttackWithoutResetCD();
        }
    }
    protected override void DoLateUpdate()
    {
        if (character_goal.Blood <= 0)
        {
            // Removal runs before OnDead and RecycleCadaver, so the sprite is hidden and the
            // animation unpaused before death handling.
            OnRemove();
            character_goal.OnDead();
            character_goal.AnimationBridge.RecycleCadaver();
        }
    }
}
