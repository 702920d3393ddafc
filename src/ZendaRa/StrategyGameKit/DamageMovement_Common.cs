/*
 * Keeps a hit character in its damage movement for the damage box's targetHoldDuration, then sets
 * it to IDLE_FIGHT.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit{
	public class DamageMovement_Common : DamageMovement {
		float holdTime;

		public override AnimationState AnimationState{
			get{
				return base.AnimationState;
			}
		}

		public override void Reset(){
			base.Reset();
		}
		
		public override Movement Init(Character character){
			return base.Init(character);
		}

		public override void GainingControl(){
            base.GainingControl();
            // Without DamageInfo, the hold time left over from the previous hit is kept.
            if (DamageInfo != null){
				holdTime = DamageInfo.DamageBox.DamageBoxData.targetHoldDuration;
			}
        }

		public override bool LosingControl(){
			return base.LosingControl();
		}

		public override bool DoMove(){
			holdTime -= Time.deltaTime;
			// Once the countdown passes zero, for example just after 0.3 s with a 0.3 hold,
			// IDLE_FIGHT is set again on every later frame.
			if(holdTime<0){
				character.State = CharacterState.IDLE_FIGHT;
			}
			return base.DoMove();
		}
	}
}
