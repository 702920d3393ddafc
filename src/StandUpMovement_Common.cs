using System.Collections;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using UnityEngine;

/// <summary>
/// Stand up.
/// 当人物站立起来的时候有向前冲的行为
/// </summary>
public class StandUpMovement_Common : StandUpMovement {
	/// <summary>
	/// 站立起来时候向前冲的距离
	/// </summary>
	private const float moveFrontDistance=2.5f;
	/// <summary>
	/// 站立起来后向前冲的目标位置
	/// </summary>
	private float finalPosition;
	/// <summary>
	/// Current x during the lunge, moved toward finalPosition each frame.
	/// </summary>
	private float lerpPosition;
	private bool moveFront;
	public StandUpMovement_Common():base() {
	
	}

	public override AnimationState AnimationState {
		get {
			return base.AnimationState;
		}
	}
	public override Movement Init (Character character)
	{
		return base.Init (character);
	}
	public override void Reset() {
		base.Reset ();
	}

	public override bool DoMove()
	{
		//不断插值向前冲的动作
		if (moveFront) {
			// Moves 20% of the remaining gap per frame: from 0 toward 2.5 gives 0.5, then 0.9,
			// nearing but never reaching the target.
			lerpPosition = Mathf.Lerp (lerpPosition, finalPosition, 0.2f);
			transform.position = new Vector3 (lerpPosition, transform.position.y, transform.position.z);
		}
		return true;
	}

	public override bool LosingControl ()
	{
		// Stops the lunge and the stand-up timer when control is lost, so the timer cannot set
		// GROUND during a later movement; returning false lets the state change.
		moveFront = false;
		StopAllCoroutines ();
		return false;
	}

	public override void GainingControl() {
		//计时动作播放完毕后恢复正常状态
		StartCoroutine(CountAnimationStop (character.AnimationBridge.SkeletonAnimation[0].state.GetCurrent (0).animation.duration));
		if(character.TeamType==TeamType.Player) {
			// Player characters lunge to +x, others to -x.
			finalPosition=transform.position.x+moveFrontDistance;
		}
		else {
			finalPosition=transform.position.x-moveFrontDistance;
		}
		lerpPosition = transform.position.x;
		StartCoroutine (MoveFront ());
	}
	private IEnumerator MoveFront()
	{
		// The lunge starts 0.45 s into the stand-up animation.
		yield return Yielders.GetWaitForSeconds (0.45f);
		moveFront = true;
	}
	private IEnumerator CountAnimationStop(float time) {
		yield return Yielders.GetWaitForSeconds (time);
		character.State = CharacterState.GROUND;
	}
}
