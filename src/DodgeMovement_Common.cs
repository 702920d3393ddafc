/*
 * Moves a character in a random dodge. Init reads the distance range and the direction flag from
 * the AI config entry for its AIBehaviorId. GainingControl picks an angle and a distance and
 * starts a timer. DoMove then steps along that angle each frame at speed_back, and the timer sets
 * IDLE_FIGHT once the distance should be covered.
 */
using System.Collections;
using System.Collections.Generic;
using ZendaRa.StrategyGameKit;
using UnityEngine;
using ZendaRa;

public class DodgeMovement_Common : DodgeMovement {
	private bool forwardDodge;
	private float dodgeDistance;
	private float dodgeDistance_min;
	private float dodgeDistance_max;
	private Dictionary<string,AIData> aiDictionary;
	private float theta;
	private bool cantDodge;
	private float speed;

	public DodgeMovement_Common():base() {
		
	}

	public override AnimationState AnimationState {
		get {
			if (forwardDodge) {
				return AnimationState.MOBILE1;
			}
			return AnimationState.BACK;
		}
	}

	public override void Reset() {
		base.Reset ();
	}

	public override Movement Init (Character character)
	{
		cantDodge = false;
		// An AIBehaviorId of "-1" marks a character with no dodge data. GainingControl then starts
		// nothing and DoMove leaves the character in place.
		if (!character.CharacterData.AIBehaviorId.Equals ("-1")) {
			aiDictionary = StrategyGameData.Instance.aiConfig.aiDictionary;
			dodgeDistance_min = aiDictionary [character.CharacterData.AIBehaviorId].dodgeDistance_min;
			dodgeDistance_max = aiDictionary [character.CharacterData.AIBehaviorId].dodgeDistance_max;
			forwardDodge = aiDictionary [character.CharacterData.AIBehaviorId].forward;
		} else {
			cantDodge = true;
		}
		return base.Init (character);
	}

	public override void GainingControl() {
		if (cantDodge) {
			return;
		}
		theta = Random.Range (-90f, 90f);//速度方向[-90,90]
		dodgeDistance = Random.Range (dodgeDistance_min, dodgeDistance_max);//随机距离
		StartCoroutine (WaitForDodgeOver());
		
	}
	

	public override bool LosingControl() {
		// An interrupted dodge must not set IDLE_FIGHT later from its timer.
		StopAllCoroutines ();
		return false;
	}

	public override bool ForceMaintainControl()
	{
		return false;
	}
	public override bool DoMove() {
		if (cantDodge) {
			return true;
		}
		speed = character.CharacterData.speed_back * Time.deltaTime;
		// Backward dodges move against the facing direction and forward dodges move with it. For
		// example, theta 30, speed_back 4 and a 0.02 s frame give a step of 0.08, about 0.069 on x
		// and 0.04 on y. A FacingDirection other than 1 or -1 leaves the character in place.
		if (character.FacingDirection == -1) {
			if (!forwardDodge) {
				character.Translate (speed * Mathf.Cos (theta * Mathf.PI / 180), speed * Mathf.Sin (theta * Mathf.PI / 180), false);
			} else {
				character.Translate (-speed * Mathf.Cos (theta * Mathf.PI / 180), speed *Mathf.Sin (theta * Mathf.PI / 180),false);
			}
		}else if (character.FacingDirection == 1) {
			if (!forwardDodge) {
				character.Translate (-speed * Mathf.Cos (theta * Mathf.PI / 180), speed * Mathf.Sin (theta * Mathf.PI / 180),false);
			} else {
				character.Translate (speed * Mathf.Cos(theta * Mathf.PI / 180), speed *Mathf.Sin (theta * Mathf.PI / 180),false);
			}
		}
		return true;
	}

	private IEnumerator WaitForDodgeOver() {
		// The wait is distance divided by speed; for example, 3 units at speed_back 4 ends after
		// 0.75 s.
		yield return Yielders.GetWaitForSeconds (dodgeDistance / (character.CharacterData.speed_back));
		character.State = CharacterState.IDLE_FIGHT;
	}
}
