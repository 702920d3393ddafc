/*
 * Idle movement that adds no behaviour of its own: every override passes straight to IdleMovement,
 * so the animation, control changes and per-frame moves are all decided there.
 */
using ZendaRa.StrategyGameKit;
using UnityEngine;

public class IdleMovement_Common : IdleMovement {
	public IdleMovement_Common():base() {
	
	}

	public override AnimationState AnimationState {
		get {
			return base.AnimationState;
		}
	}

	public override void Reset() {
		base.Reset ();
	}
	public override Movement Init (Character character) {
		return base.Init (character);
	}

	public override void GainingControl() {
		base.GainingControl();
	}

	public override bool LosingControl() {
		return base.LosingControl();
	}

	public override bool DoMove() {


		return base.DoMove();

	}
}
