/*
 * Runs the player's attacks, which start at once when prepared: one PrepareAttackData overload
 * casts a skill at a world position, and the other makes a normal attack on a target character.
 * Each path calls the base Attack, launches the attack's '|'-separated segments in a coroutine,
 * deducts energy, and plays a non-looping skeleton animation chosen by attack id. WaitSkillOver
 * waits for that animation's length, returns the skeletons to IDLE0, clears the IsSkillAttacking
 * and IsNormalAttacking flags, and calls FinishAttack, which restarts the cooldown and releases
 * control. RunCD counts cooldowns only while neither flag is set and the character is in an
 * idle-like state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace ZendaRa.StrategyGameKit
{
    public class Attacks_Player : Attacks
    {
        /// <summary>
        /// Skill target point, which is also where skill projectiles spawn, because skills launch
        /// with worldBase set.
        /// </summary>
        protected Vector3 targetPosition;
        bool forceControl;
        string attackId;
        Dictionary<string, AttackData> attackDataDictionary;
        CharacterData characterData;
        /// <summary>
        /// Public flags that pause cooldowns while set and choose the projectile origin in
        /// DoAttack; WaitSkillOver clears both.
        /// </summary>
        public bool IsNormalAttacking;
        public bool IsSkillAttacking;
		bool wantsAttack;
        Character target;
		protected PropType propType;
		protected DamageBoxInfo damageBoxInfo;
		private static Dictionary<string, int> vv;

		/// <summary>
		/// IsSkillAttacking must be set before SkillAttack so that DoAttack launches projectiles
		/// from targetPosition; wantsAttack is not set on this path.
		/// </summary>
		public  void PrepareAttackData(Vector3 bornPosition, string attackId)
		{
			this.targetPosition = bornPosition;
			this.attackId = attackId;
			forceControl = true;
			this.IsSkillAttacking = true;
			SkillAttack();
		}

		/// <summary>
		/// A normal attack aims at the target's position at this moment and starts at once.
		/// </summary>
		public void PrepareAttackData(Character target, string attackId)//普攻
		{
			this.target = target;
			this.attackId = attackId;
			forceControl = true;
			this.wantsAttack = true;
			this.IsNormalAttacking = true;
			NormalAttack();
		}
			
		
		public override bool WantsAttack(){
			return wantsAttack;
		}
		
		public override void Reset(){
			base.Reset();
			targetPosition = Vector3.zero;
			AttackCount = 0;
			RollState = -1;
            // Reset leaves AttackList and both attack flags as they are.
            attackId = string.Empty;
        }
		
		public override Movement Init(Character character){
			this.character = character;
			characterData = character.CharacterData;
			damageBoxInfo = new DamageBoxInfo();
			AttackCount = 0;
			RollState = -1;
			attackDataDictionary = StrategyGameData.Instance.attackDataConfig.attackDataDictionary;
			// Each Init builds a fresh list, so attacks from an earlier Init are dropped.
			AttackList = new List<Attack>(1);
			string[] attackIdArray;
			// "-1" in attackId_2 means a single attack; ids that are missing from the config are
			// skipped.
			if(!characterData.attackId_2.Equals("-1")){
				attackIdArray = new string[]{characterData.attackId_1,characterData.attackId_2};
			}else{
				attackIdArray = new string[]{characterData.attackId_1};
			}
			for(int i=0;i<attackIdArray.Length;i++){
				if(StrategyGameData.Instance.attackDataConfig.attackDataDictionary.ContainsKey(attackIdArray[i])){
					AttackData attackData = StrategyGameData.Instance.attackDataConfig.attackDataDictionary[attackIdArray[i]];
					Attack attack = new Attack(attackData,0);
					if(attackData.attackType==AttackType.PassiveAttack){
						// This one-argument call is not this class's three-argument DoAttack, so
						// the segment launch and energy deduction written below are not run from
						// here.
						DoAttack(attackData);
					}else{
						AttackList.Add(attack);
						// startActive attacks begin with a full cooldown; the others start ready
						// at zero.
						if(attack.attackData.startActive){
							attack.CurrentCD = attack.attackData.CDMax;
						}else{
							attack.CurrentCD = 0;
						}
					}
				}
			}

			return this;
		}
		
		private void ResetAllCD(){
			for(int i=0;i<AttackList.Count;i++){
				AttackList[i].CurrentCD = AttackList[i].attackData.CDMax;
			}
		}

		public override bool ForceMaintainControl(){
			return forceControl;
		}
		
		public override void GainingControl(){
			base.GainingControl();
		}
		public override bool LosingControl(){
			return base.LosingControl();
		}
		
		public override bool DoMove(){
			return true;
		}

        void PlaySkillAnimation()
		{
			// Every skeleton gets the same non-looping animation: ids 10000 to 10014 map to
			// SKILL100 to SKILL114 ("10003" gives SKILL103), and any other id leaves the animation
			// unchanged.
			for (int i = 0; i < character.SkeletonAnimation.Length; i++) 
			{
				character.SkeletonAnimation[i].loop = false;
				switch (attackId) 
				{
                    case "10000":
                        character.SkeletonAnimation[i].AnimationName = "SKILL100";
						break;
					case "10001":
                        character.SkeletonAnimation[i].AnimationName = "SKILL101";
						break;
					case "10002":
                        character.SkeletonAnimation[i].AnimationName = "SKILL102";
						break;
					case "10003":
                        character.SkeletonAnimation[i].AnimationName = "SKILL103";
						break;
					case "10004":
					    character.SkeletonAnimation[i].AnimationName = "SKILL104";
						break;
					case "10005":
					    character.SkeletonAnimation[i].AnimationName = "SKILL105";
						break;
					case "10006":
					    character.SkeletonAnimation[i].AnimationName = "SKILL106";
						break;
					case "10007":
					    character.SkeletonAnimation[i].AnimationName = "SKILL107";
						break;
					case "10008":
					    character.SkeletonAnimation[i].AnimationName = "SKILL108";
						break;
					case "10009":
					    character.SkeletonAnimation[i].AnimationName = "SKILL109";
						break;
					case "10010":
					    character.SkeletonAnimation[i].AnimationName = "SKILL110";
						break;
					case "10011":
					    character.SkeletonAnimation[i].AnimationName = "SKILL111";
						break;
					case "10012":
					    character.SkeletonAnimation[i].AnimationName = "SKILL112";
						break;
					case "10013":
					    character.SkeletonAnimation[i].AnimationName = "SKILL113";
						break;
					case "10014":
					    character.SkeletonAnimation[i].AnimationName = "SKILL114";
						break;
					default:
						break;
				}
			}
            // The end event and the wait coroutine are both timed by the same duration, read from
            // track 0 of the first skeleton after the assignment above.
            Singleton<XJEventManager>.Instance.PostNotificationDelay(XJEventType.SKILL_RELEASE_END, this, EventArgs.Empty,
                                                            this, character.SkeletonAnimation[0].state.GetCurrent(0).animation.duration);
            StartCoroutine(WaitSkillOver(character.SkeletonAnimation[0].state.GetCurrent(0).animation.duration));
		}

        private IEnumerator WaitSkillOver(float time)
        {
            yield return Yielders.GetWaitForSeconds(time);
            // After the wait, every skeleton returns to IDLE0 and both flags are cleared before
            // FinishAttack runs, which lets RunCD count again.
            for (int i = 0; i < character.SkeletonAnimation.Length; i++)
            {
                character.SkeletonAnimation[i].AnimationName = "IDLE0";
            }
            if (IsSkillAttacking)
            {
                IsSkillAttacking = false;
            }
            if (IsNormalAttacking)
            {
                IsNormalAttacking = false;
            }
            FinishAttack();
        }

        void SkillAttack()
        {
            base.Attack();
            // Stopping coroutines cancels a pending WaitSkillOver and any unfinished launch, so a
            // skill cuts off a running attack; the normal-attack flag is cleared here as well.
            StopAllCoroutines();
            IsNormalAttacking = false;
            // Skills pass no target character.
            DoAttack(attackDataDictionary[attackId],null, targetPosition);
			//call PlaySkillAnimation according to attackId
			PlaySkillAnimation();
        }

        void NormalAttack()
        {
            // Unlike SkillAttack, this leaves running coroutines going.
            base.Attack();
            // Aims at the target's current position.
            DoAttack(attackDataDictionary[attackId],target, target.transform.position);
            //call PlayNormalAttackAnimation according to attackId
            PlayNormalAttackAnimation();
        }

        private void PlayNormalAttackAnimation()
        {
            for (int i = 0; i < character.SkeletonAnimation.Length; i++)
            {
                character.SkeletonAnimation[i].loop = false;
                // Only attack id "9971" selects ATTACK0; other ids keep the current animation.
                switch (attackId)
                {
                    case "9971"://普通1
                        character.SkeletonAnimation[i].AnimationName = "ATTACK0";
                        break;
                }
            }
            // No end event is posted for normal attacks; only the wait coroutine is timed by the
            // animation.
            StartCoroutine(WaitSkillOver(character.SkeletonAnimation[0].state.GetCurrent(0).animation.duration));
        }
		
		public override void FinishAttack(){
			base.FinishAttack();
			character.ActiveAttack = null;
			forceControl = false;
			// The player always returns to IDLE_FIGHT and has no dodge roll.
			character.State = CharacterState.IDLE_FIGHT;
            AttackList[CurrentAttack].CurrentCD = AttackList[CurrentAttack].attackData.CDMax;
			wantsAttack = false;
			RollState = -1;
		}

		void DoAttack(AttackData attackData,Character target,Vector3 targetPosition){
			base.DoAttack(attackData);
			AttackCount++;
			switch (attackData.attackType){
			case AttackType.NormalAttack:
				break;
			case AttackType.Skill:
				break;
			case AttackType.PassiveAttack:
				break;
			}
			
			string[] segmentArray = attackData.segments.Split("|"[0]);
			// Set before the launch, which runs to its end inside StartCoroutine when no segment
			// has a delay; the launch of the attack's prop type then moves RollState to 1.
			propType = attackData.propType;
			OnBeforeAttackRoll();
			switch (attackData.propType){
			case PropType.DamageBox:
				// Damage boxes are placed at targetPosition.
				StartCoroutine(LauchDamageBox(segmentArray,targetPosition,attackData.id));
				break;
			case PropType.Projectile:
                // Skills spawn projectiles at targetPosition (worldBase true); normal attacks
                // spawn them from the character's AttackBasePoint.
                if (IsSkillAttacking)
                {
                    StartCoroutine(LauchProjectile(segmentArray, target,targetPosition, attackData.id, true));
                }
                else
                {
                    StartCoroutine(LauchProjectile(segmentArray, target,targetPosition, attackData.id, false));
                }
				break;
			}
			
			// Every launch through this method subtracts energyConsume from the scene's shared
			// energy, after the coroutine has been started.
			FightSceneManager.Instance.CurrentEnergy -= attackData.energyConsume;
		}

		protected override void OnBeforeAttackRoll(){
			base.OnBeforeAttackRoll();
			RollState = 0;
		}
		protected override void OnAfterAttackRoll(){
			base.OnAfterAttackRoll();
			RollState = 1;
		}

		public override void RunCD(){
			if(AttackList!=null){
				if(this.character.State==CharacterState.GROUND||character.State == CharacterState.IDLE_FIGHT||
				   character.State == CharacterState.DODGE||character.State == CharacterState.STAND_UP){
					// Cooldowns also hold while either attack flag is set.
					if(!IsSkillAttacking&&!IsNormalAttacking)
                    {
						for(int i=0;i<AttackList.Count;i++){
							//cd--
							if(AttackList[i].CurrentCD>0){
								AttackList[i].CurrentCD -= Time.deltaTime;
							}else{
								AttackList[i].CurrentCD = 0;
							}
						}
					}
				}
			}
        }
		protected override IEnumerator LauchDamageBox(string[] segmentArray,Vector3 targetPosition,string attackDataId){
			for(int i=0;i<segmentArray.Length;i++){
				//client may stop attack prematurely stop the rest of the damage
				if(character.State==CharacterState.DEAD||character.State==CharacterState.BEAT_UP){
					yield break;
				}
				// The state check above runs before the delay, so a state change during a
				// segment's wait does not stop that segment. Leaving by yield break skips
				// OnAfterAttackRoll, and RollState stays 0.
				string damageBoxId = segmentArray[i];
				DamageBoxData damageBoxData = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[damageBoxId];
				if(damageBoxData.delayTime>0){
					yield return Yielders.GetWaitForSeconds(damageBoxData.delayTime);
				}
				if(damageBoxData.parentShift>0){
					character.PushCharacter(damageBoxData.parentShift,damageBoxData.parentShiftTime,character.FacingDirection);
				}
                damageBoxInfo.Clear();
                damageBoxInfo.AttackId = attackDataId;
				// Boxes here are created at targetPosition, not on the character.
				DamageBox.CreateDamageBox(damageBoxData,targetPosition,damageBoxInfo);
			}
			if(propType==PropType.DamageBox){
				OnAfterAttackRoll();
			}
		}
		
		protected override IEnumerator LauchProjectile(string[] segmentArray, Character target, Vector3 targetPosition, string attackDataId, bool worldBase){
			for(int i=0;i<segmentArray.Length;i++){
				//client may stop attack prematurely stop the rest of the damage
				if(character.State==CharacterState.DEAD||character.State==CharacterState.BEAT_UP){
					yield break;
				}
				string projectileId = segmentArray[i];
				// Segments run in order, each after its own delay, as with damage boxes.
				ProjectileData projectileData = StrategyGameData.Instance.attackDataConfig.projectileDataDictionary[projectileId];
				if(projectileData.delayTime>0){
					yield return Yielders.GetWaitForSeconds(projectileData.delayTime);
				}
				if(projectileData.parentShift>0){
					character.PushCharacter(projectileData.parentShift,projectileData.parentShiftTime,character.FacingDirection);
				}
				//createProjectile instance method invoke
				if(worldBase){
					Projectile_Wiard.CreateProjectile(projectileData,character,targetPosition,Vector2.zero,target,targetPosition,attackDataId);
				}else{
					Projectile_Wiard.CreateProjectile(projectileData,character,this.character.AttackBasePoint,Vector2.zero,target,targetPosition,attackDataId);
				}
			}
			// RollState reaches 1 only when every segment has spawned.
			if(propType==PropType.Projectile){
				OnAfterAttackRoll();
			}
		}

    }
}
