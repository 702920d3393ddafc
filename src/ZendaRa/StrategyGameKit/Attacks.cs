using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 攻击基类. Takes control from the ground or idle movement when WantsAttack is true; the
    /// subclass launches the attack's damage boxes or projectiles, and FinishAttack hands control
    /// back (for AI units the AnimationBridge calls it when the attack clip ends).
    /// </summary>
    public class Attacks : Movement
    {
        /// <summary>
        /// 可用的攻击及其冷却; passive attacks are not listed
        /// </summary>
        public List<Attack> AttackList;

        /// <summary>
        /// 当前攻击在 AttackList 中的下标
        /// </summary>
        public int CurrentAttack { get; set; }

        /// <summary>
        /// 已发动的攻击次数
        /// </summary>
        public int AttackCount { get; protected set; }

        /// <summary>
        /// -1 无攻击, 0 攻击发动中, 1 投射物已全部发射
        /// </summary>
        public int RollState { get; protected set; }

        /// <summary>
        /// 从 Attack 到 FinishAttack 之间为真
        /// </summary>
        public bool IsAttacking { get; protected set; }

        public override AnimationState AnimationState
        {
            get { return AnimationState.NONE; }
        }

        public override Movement Init(Character character)
        {
            IsAttacking = false;
            return base.Init(character);
        }

        public override void Reset()
        {
            base.Reset();
            IsAttacking = false;
        }

        public virtual bool WantsAttack()
        {
            return false;
        }

        public virtual void Attack()
        {
            IsAttacking = true;
            character.ActiveAttack = this;
        }

        public virtual void FinishAttack()
        {
            EndAttack();
        }

        public virtual void FinishAttackWithoutResetCD()
        {
            EndAttack();
        }

        /// <summary>
        /// The animation state is cleared so that the next attack, even with the same clip,
        /// counts as a change and starts its clip again.
        /// </summary>
        private void EndAttack()
        {
            IsAttacking = false;
            character.ActiveAttack = null;
            character.AnimationState = AnimationState.NONE;
        }

        /// <summary>
        /// Losing control to another state (death, knock-up, dizzy) ends the attack under way.
        /// </summary>
        public override bool LosingControl()
        {
            IsAttacking = false;
            character.ActiveAttack = null;
            return base.LosingControl();
        }

        /// <summary>
        /// 冷却计时
        /// </summary>
        public virtual void RunCD()
        {
            if (AttackList == null)
            {
                return;
            }
            for (int i = 0; i < AttackList.Count; i++)
            {
                AttackList[i].CurrentCD = Mathf.Max(0, AttackList[i].CurrentCD - Time.deltaTime);
            }
        }

        /// <summary>
        /// 所有攻击的冷却增加 time 秒
        /// </summary>
        public void AddCD(float time)
        {
            if (AttackList == null)
            {
                return;
            }
            for (int i = 0; i < AttackList.Count; i++)
            {
                AttackList[i].CurrentCD += time;
            }
        }

        /// <summary>
        /// Called by the subclass before it launches the attack's segments.
        /// </summary>
        protected virtual void DoAttack(AttackData attackData)
        {
        }

        protected virtual void OnBeforeAttackRoll()
        {
        }

        protected virtual void OnAfterAttackRoll()
        {
        }

        /// <summary>
        /// 发射伤害框, from the attacker; the subclass that uses it overrides it.
        /// </summary>
        protected virtual IEnumerator LauchDamageBox(string[] segmentArray, string attackDataId)
        {
            yield break;
        }

        /// <summary>
        /// 发射伤害框, at a world position; the subclass that uses it overrides it.
        /// </summary>
        protected virtual IEnumerator LauchDamageBox(string[] segmentArray, Vector3 targetPosition, string attackDataId)
        {
            yield break;
        }

        /// <summary>
        /// 发射投射物; the subclass that uses it overrides it.
        /// </summary>
        protected virtual IEnumerator LauchProjectile(string[] segmentArray, Character target, Vector3 targetPosition, string attackDataId, bool worldBase = false)
        {
            yield break;
        }
    }
}
