/*
 * Holds a frozen character in the BUFF_FROZEN state, doing nothing each frame, until its
 * Buff_Freeze is removed.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit{
	public class Freezemovement : Movement{


		public override void Reset(){
			base.Reset();
		}
		
		public override Movement Init(Character character){
			// characterState is set before base.Init runs.
			characterState = CharacterState.BUFF_FROZEN;
			return base.Init(character);
		}
		
		public override void GainingControl(){
		}
		
		public override bool LosingControl(){
			return false;
		}	
		public override bool DoMove(){
			return true;
		}
		
		public override bool ForceMaintainControl(){
			return character.ContainsBuff(BuffType.Buff_Freeze);
		}
	}
}
