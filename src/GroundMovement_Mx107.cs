/*
 * Input-driven ground movement tied to the AI_Mx107 on the same GameObject. When that AI's
 * IsWarning flag is set, the animation is MOBILE1 and speed_warning applies; otherwise MOBILE0 and
 * speed_forward apply. The AI reference comes from Init, which therefore has to run before
 * AnimationState and DoMove.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using ZendaRa;

public class GroundMovement_Mx107 : GroundMovement {
	private AI_Mx107 ai_Mx107;

	public GroundMovement_Mx107():base() {
		
	}
	
	public override AnimationState AnimationState {
		get {
			if (ai_Mx107.IsWarning) {
				return AnimationState.MOBILE1;
			}
			else {
				return AnimationState.MOBILE0;
			}
		}
	}
	
	public override void Reset() {
		base.Reset ();
	}
	
	public override Movement Init (Character character) {
		ai_Mx107 = this.GetComponent<AI_Mx107>();
		return base.Init (character);
	}
	
	public override void GainingControl() {
		base.GainingControl();
	}
	
	public override bool LosingControl() {
		return base.LosingControl();
	}
	
	public override bool DoMove() {
		if (input.AxisState == ButtonState.DOWN_OR_HELD) {
			if (ai_Mx107.IsWarning) {
				// Both axis components are scaled at once, so diagonal input moves on x and y
				// together; for example, speed 3, axis (0.5, 0.5) and a 0.02 s frame give 0.03 on
				// each axis.
				character.Translate (character.CharacterData.speed_warning * input.Axis.x * Time.deltaTime
				                     , character.CharacterData.speed_warning * input.Axis.y * Time.deltaTime);
			} else {
				character.Translate (character.CharacterData.speed_forward * input.Axis.x * Time.deltaTime
				                     , character.CharacterData.speed_forward * input.Axis.y * Time.deltaTime);
			}
		}
		return base.DoMove();
	}
}
