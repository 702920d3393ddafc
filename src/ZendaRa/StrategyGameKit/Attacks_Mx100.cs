/*
 * Drives an AI character's attacks. Init loads up to two attacks from the character's data,
 * PrepareAttackData picks a target and an attack index, Attack launches that attack, and
 * FinishAttack or FinishAttackWithoutResetCD closes it. A launch splits the attack's segment list
 * and runs a coroutine that creates one damage box or projectile per segment, moving RollState
 * from -1 to 0 while it runs and to 1 when it completes. Cooldowns only tick in RunCD while the
 * character is in an idle-like state. After each attack, FinishAttackJudge may switch the
 * character to DODGE using the AI's trigger count and chance, and that count refills when control
 * is regained with a new target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit{
	public class Attacks_Mx100 : Attacks{
		/// <summary>
		/// Snapshot of the target's position taken in PrepareAttackData; Attack aims there even if
		/// the target has moved since.
		/// </summary>
		protected Vector3 targetPosition;
		protected Character target;
		/// <summary>
		/// Target of the prior preparation, compared in GainingControl to detect a target switch.
		/// </summary>
		protected Character previousTarget;
		protected List<Attack> AttackList_CDover;
		bool wantsAttack;
		CharacterData characterData;
		bool forceControl;
		protected AIData aiData;
		/// <summary>
		/// Dodge rolls left for the current target; FinishAttackJudge spends one per roll, and
		/// GainingControl refills it from aiData.triggerTimes when the target changes.
		/// </summary>
		protected int triggerTimeRemain;
		protected PropType propType;

		/// <summary>
		/// One instance is created in Init, then cleared and refilled for every damage box this
		/// component creates.
		/// </summary>
		protected DamageBoxInfo damageBoxInfo;

		public override AnimationState AnimationState{
			get{
				// Only the first two slots map to an attack animation, and Init adds at most two
				// attacks; any other index reports IDLE0.
				if(CurrentAttack==0||CurrentAttack==1){
					return AttackList[CurrentAttack].attackData.animation;
				}
				else{
					return AnimationState.IDLE0;
				}
			}
		}
	
		public  void PrepareAttackData(Character target,int attackIndex){
			// The old target is read before it is overwritten so that GainingControl can tell
			// whether the target changed.
			previousTarget = this.target;
			this.target = target;
			this.targetPosition = target.transform.position;
			this.CurrentAttack = attackIndex;
			wantsAttack = true;
			// forceControl keeps this movement in charge until one of the finish methods clears
			// it.
			forceControl = true;
		}

	
		public override bool WantsAttack(){
			return wantsAttack;
		}

		public override void Reset(){
			base.Reset();
			targetPosition = Vector3.zero;
			target = null;
			previousTarget = null;
			AttackCount = 0;
			RollState = -1;
			CurrentAttack = 0;
			characterData = null;
			aiData = null;
			triggerTimeRemain = 0;
			// The lists are emptied rather than dropped, and Init reuses them when they are not
			// null.
			if (AttackList!=null) {
				AttackList.Clear();
			}
			if (AttackList_CDover!=null) {
				AttackList_CDover.Clear();
			}
			wantsAttack = false;
			ResetAllCD();
		}
		private void ResetAllCD(){
			for(int i=0;i<AttackList.Count;i++){
				AttackList[i].CurrentCD = AttackList[i].attackData.CDMax;
			}
		}

		public override Movement Init(Character character){
			this.character = character;
			AttackCount = 0;
			RollState = -1;
			characterData = character.CharacterData;
			damageBoxInfo = new DamageBoxInfo();
			// An AIBehaviorId of "-1" gives a blank AIData with zero triggers, so
			// FinishAttackJudge never rolls a dodge; otherwise the entry is looked up by
			// character.AIID.
			if (characterData.AIBehaviorId.Equals("-1")) {
				aiData = new AIData();
				aiData.triggerTimes = 0;
			}else{
				aiData = StrategyGameData.Instance.aiConfig.aiDictionary[character.AIID];
			}
			triggerTimeRemain = aiData.triggerTimes;
			previousTarget = null;
			if (AttackList==null) {
				AttackList = new List<Attack>();
			}
			if (AttackList_CDover==null) {
				AttackList_CDover = new List<Attack>();
			}
			string[] attackIdArray;
			// "-1" in attackId_2 means the character has a single attack.
			if(!characterData.attackId_2.Equals("-1")){
				attackIdArray = new string[]{characterData.attackId_1,characterData.attackId_2};
			}else{
				attackIdArray = new string[]{characterData.attackId_1};
			}
			for(int i=0;i<attackIdArray.Length;i++){
				// Ids that are not in the attack config are skipped.
				if(StrategyGameData.Instance.attackDataConfig.attackDataDictionary.ContainsKey(attackIdArray[i])){
					AttackData attackData = StrategyGameData.Instance.attackDataConfig.attackDataDictionary[attackIdArray[i]];
					Attack attack = new Attack(attackData,0);
					// Passive attacks fire once, right here, with the character itself as target,
					// and never enter AttackList, so they take no index.
					if(attackData.attackType==AttackType.PassiveAttack){
						DoAttack(attackData,character,character.transform.position);
					}else{
						AttackList.Add(attack);
						// startActive attacks begin with a full cooldown; the others start at
						// zero, the value RunCD counts down to.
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

		public override bool ForceMaintainControl(){
			return forceControl;
		}

		public override void GainingControl(){
			base.GainingControl();
			// A new target refills the dodge rolls; regaining control on the same target keeps the
			// remaining count.
			if(previousTarget!=target){
				ResetDodgeTriggerTimes();
				previousTarget = target;
			}
		}
		public override bool LosingControl(){
			return base.LosingControl();
		}

		public override bool DoMove(){
			if(target!=null){
				//跟踪
				if(this.character.transform.position.x<target.transform.position.x){
					if(character.FacingDirection==-1){
						character.SwitchDirection(1);
					}
				}else{
					if(character.FacingDirection==1){
						character.SwitchDirection(-1);
					}
				}
			}
			// RollState 0 means a launch coroutine is still running; a dead character stops it, so
			// no further segments spawn.
			if(RollState==0&&character.IsDead){
				StopAllCoroutines();
			}
			return true;
		}
		
		public void ResetDodgeTriggerTimes(){
			triggerTimeRemain = aiData.triggerTimes;
		}

		public  bool FinishAttackJudge(bool resetCD){
			// The leader player is set to IDLE_FIGHT first, but every branch below overwrites the
			// state.
			if(character.IsLeaderPlayer){
				character.State = CharacterState.IDLE_FIGHT;
			}
			if(resetCD){
				AttackList[CurrentAttack].CurrentCD = AttackList[CurrentAttack].attackData.CDMax;
			}
			if(triggerTimeRemain>0){
				// With int arguments, Random.Range returns 0 to 99, so a triggerChance of 30
				// dodges on rolls 0 to 29, which is 30 rolls in 100. A failed roll still spends a
				// trigger.
				float randomChance = Random.Range(0,100);
				if(randomChance<aiData.triggerChance){
					character.State = CharacterState.DODGE;
					triggerTimeRemain--;
					return true;
				}else{
					character.State = CharacterState.IDLE_FIGHT;
					triggerTimeRemain--;
				}
			}else{
				character.State = CharacterState.IDLE_FIGHT;
			}
			// Returns true only when a dodge was chosen.
			return false;
		}
		public override void RunCD(){
			if(AttackList!=null){
				// Cooldowns tick only in these four states and pause in any other state.
				if(this.character.State==CharacterState.GROUND||character.State ==CharacterState.IDLE_FIGHT||
				   			character.State ==CharacterState.DODGE||character.State ==CharacterState.STAND_UP){
					for(int i=0;i<AttackList.Count;i++){
						if(AttackList[i].CurrentCD>0){
							AttackList[i].CurrentCD -= Time.deltaTime;
						}else{
							// A value that overshoots below zero, for example 0.01 minus a 0.016 s
							// frame giving -0.006, is clamped to 0 on the next frame.
							AttackList[i].CurrentCD = 0;
						}
					}
				}
			}
		}

		public override void Attack(){
			base.Attack();
			// Stopping coroutines first cancels any unfinished launch from an earlier attack
			// before the new one starts.
			StopAllCoroutines();
			// Aims at the position stored by PrepareAttackData, not at the target's current
			// position.
			DoAttack(AttackList[CurrentAttack].attackData,target,targetPosition);

			if (character.WaistRotator!=null) {
				character.WaistRotator.FaceTarget(target.AimPoint);
			}
		}
		public override void FinishAttack(){
			base.FinishAttack();
			character.ActiveAttack = null;
			wantsAttack = false;
			// With control released, FinishAttackJudge sets IDLE_FIGHT or DODGE and restarts this
			// attack's cooldown.
			forceControl = false;
			FinishAttackJudge(true);

			if (character.WaistRotator!=null) {
				character.WaistRotator.ReturnInitRotation();
			}
			// Only this path returns RollState to -1; FinishAttackWithoutResetCD leaves it as the
			// launch set it.
			RollState = -1;
		}

		public override void FinishAttackWithoutResetCD(){
			base.FinishAttackWithoutResetCD();
			character.ActiveAttack = null;
			wantsAttack = false;
			forceControl = false;
			// Same close-out as FinishAttack, except the cooldown keeps whatever value it had.
			FinishAttackJudge(false);
			if (character.WaistRotator!=null) {
				character.WaistRotator.ReturnInitRotation();
			}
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

			// The segment list holds ids separated by '|': "a|b" yields two ids, each looked up as
			// a damage box or a projectile according to propType.
			string[] segmentArray = attackData.segments.Split("|"[0]);
			// Set before the launch, which runs to its end inside StartCoroutine when no segment
			// has a delay; the launch of the attack's prop type then moves RollState to 1.
			propType = attackData.propType;
			OnBeforeAttackRoll();
			switch (attackData.propType){
			case PropType.DamageBox:
				// Prop types other than these two launch nothing and leave RollState at 0.
				StartCoroutine(LauchDamageBox(segmentArray,attackData.id));
				break;
			case PropType.Projectile:
				StartCoroutine(LauchProjectile(segmentArray,target,targetPosition,attackData.id));
				break;
			}
		}
		
		protected override void OnBeforeAttackRoll(){
			base.OnBeforeAttackRoll();
			RollState = 0;
		}
		protected override void OnAfterAttackRoll(){
			base.OnAfterAttackRoll();
			RollState = 1;
		}

		protected override IEnumerator LauchDamageBox(string[] segmentArray,string attackDataId){
			for(int i=0;i<segmentArray.Length;i++){
				string damageBoxId = segmentArray[i];
				// Segments run in order and each waits its own delayTime, so delays add up: delays
				// of 0.2 and 0.3 spawn the segments at 0.2 s and 0.5 s.
				DamageBoxData damageBoxData = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[damageBoxId];
				if(damageBoxData.delayTime>0){
					yield return Yielders.GetWaitForSeconds(damageBoxData.delayTime);
				}
				// If the character died during the wait, StopAllCoroutines halts this launch at
				// the following yield, so no more boxes spawn and OnAfterAttackRoll is not
				// reached.
				if(character.IsDead){
					StopAllCoroutines();
					yield return null;
				}
				if(damageBoxData.parentShift>0){
					// A positive parentShift pushes the attacker along its facing direction as the
					// segment fires.
					character.PushCharacter(damageBoxData.parentShift,damageBoxData.parentShiftTime,character.FacingDirection);
				}
				// The single shared info object is cleared and given this attack's id before each
				// box.
				damageBoxInfo.Clear();
				damageBoxInfo.AttackId = attackDataId;
				DamageBox.CreateDamageBox(damageBoxData,character,damageBoxInfo);

			}
			// Only a launch that matches the current propType moves RollState to 1.
			if(propType==PropType.DamageBox){
				OnAfterAttackRoll();
			}
		}

		protected override IEnumerator LauchProjectile(string[] segmentArray,Character target,Vector3 targetPosition,string attackDataId,bool worldBase=false){
			for(int i=0;i<segmentArray.Length;i++){
				string projectileId = segmentArray[i];
				ProjectileData projectileData = StrategyGameData.Instance.attackDataConfig.projectileDataDictionary[projectileId];
				if(projectileData.delayTime>0){
					yield return Yielders.GetWaitForSeconds(projectileData.delayTime);
				}
				if(character.IsDead){
					StopAllCoroutines();
					yield return null;
				}
				if(projectileData.parentShift>0){
					character.PushCharacter(projectileData.parentShift,projectileData.parentShiftTime,character.FacingDirection);
				}
				//createProjectile instance method invoke
				if(character.AttackBasePoint!=Vector3.zero){
					Projectile_Wiard.CreateProjectile(projectileData,character,character.AttackBasePoint,Vector2.zero,target,targetPosition,attackDataId);
				}else{
					Projectile_Wiard.CreateProjectile(projectileData,character,character.transform.position,Vector2.zero,target,targetPosition,attackDataId);
				}
			}
			if(propType==PropType.Projectile){
				OnAfterAttackRoll();
			}
		}
	}
}
