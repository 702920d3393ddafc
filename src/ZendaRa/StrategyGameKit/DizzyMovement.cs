/*
 * Holds a dizzy character in the BUFF_DIZZY state for as long as its Buff_Dizzy lasts, showing
 * STOP on the ground and IDLE0 in the air.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit{
	public class DizzyMovement : Movement{
		public override AnimationState AnimationState{
			get{
				if(character.Grounded){
					return AnimationState.STOP;
				}else{
					return AnimationState.IDLE0;
				}
			}
		}
		public override void Reset(){
			base.Reset();
		}
		
		public override Movement Init(Character character){
			// characterState is set before base.Init runs.
			characterState = CharacterState.BUFF_DIZZY;
			return base.Init(character);
		}
		
		public override void GainingControl(){
		}
		
		public override bool LosingControl(){
			return false;
		}

		public override bool ForceMaintainControl(){
			// Control stays here until the dizzy buff is gone.
			return character.ContainsBuff(BuffType.Buff_Dizzy);
		}
		public override bool DoMove(){
			return true;
		}
	}
}
