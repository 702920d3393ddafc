/*
 * Moves a character through a knock-up. GainingControl lifts a grounded character, hides its
 * shadow, adds a temporary anti-freeze buff and turns its collider into a trigger, and
 * LosingControl removes the buff and restores the collider. Each DoMove frame applies scaled
 * gravity to BlastVelocityRemain while the character is airborne, then lands it at BlastUp_baseY
 * or, if its blood is gone, kills it and returns it to the pool. The airborne animation follows
 * the vertical speed, with FLY3 on landing.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit{
	public class BlastUpMovement_Common : BlastUpMovement {
		[Header("速度阈值(正数),在此阈值内角色采用空中平躺的击飞动画-FLY1")]
		public float SpeedThreshold = 0.5f;
		[Header("重力倍率,数越大重力越大")]
		public float GravityScale = 0.1f;

		float speed;
		int direction;
		float deltaHeight; 
		Color shadowColor;
		BuffData antiFreezeBuff;
		AnimationState animationState;

		public override AnimationState AnimationState{
			get{
				return animationState;
			}
		}

		public override Movement Init(Character character){
			BlastVelocityRemain = 0;
			// Built once per Init; GainingControl wraps it in a new BuffInfo each time.
			antiFreezeBuff = new BuffData(BuffType.Buff_AntiFreeze_Temp);
			return base.Init(character);
		}

		public override void Reset(){
			base.Reset();
		}

		public override bool DoMove() {
			deltaHeight = transform.position.y - character.BlastUp_baseY;
			 
			shadowColor = character.Shadow.color;
			
            if (!character.Grounded)
            {
                // Falling below the baseline ends the flight.
                if (transform.position.y < character.BlastUp_baseY)
                {
                    // A character with no blood left is killed and pooled instead of landing; the
                    // isPooled check skips one that is already pooled.
                    if (character.Blood <= 0)
                    {
                        //die
                        if (!character.isPooled)
                        {
                            character.OnDead();
                            ResourceManager.Instance.ReturnObjectToPool(character.gameObject);
                        }
                    }
                    else
                    {
                        // Snaps to the baseline, stops the vertical motion and shows the shadow
                        // again at full alpha.
                        transform.position = new Vector3(transform.position.x, character.BlastUp_baseY, 0);
                        BlastVelocityRemain = 0;
                        character.Grounded = true;
                        character.Shadow.color = new Color(shadowColor.r, shadowColor.g, shadowColor.b, 1);
						animationState = AnimationState.FLY3;
                    }
                }
                else
                {
					// Gravity is scaled down and by timeScale: with gravity -9.81, a 0.02 s frame,
					// GravityScale 0.1 and timeScale 1, the velocity drops by about 0.0196 per
					// frame.
					BlastVelocityRemain += (Physics2D.gravity.y*Time.deltaTime* GravityScale * Time.timeScale);
					character.Translate(character.CurrentVelocity.x,BlastVelocityRemain);
                }
            }
            // Grounded is checked again so the frame that lands keeps FLY3.
            if (!character.Grounded)
            {
                // Near the apex, for example at a vertical speed of 0.3 with the default 0.5
                // threshold, the character lies flat (FLY1); faster falling gives FLY2 and faster
                // rising gives FLY0.
                if (Mathf.Abs(character.CurrentVelocity.y) < SpeedThreshold)
                {//在空中平躺
                    animationState = AnimationState.FLY1;
                }
                else if (character.CurrentVelocity.y < 0)
                {//速度的y值小于0，低头
                    animationState = AnimationState.FLY2;
                }
                else
                {
                    animationState = AnimationState.FLY0;
                }


            }
            return true;
		}

		#region implemented abstract members of Movement
		public override void GainingControl ()
		{
			// Only a grounded character is launched, and forceControl is set only in that case.
			if(character.Grounded){
				character.StartBlastUp();
				forceControl = true;
			}
			shadowColor = character.Shadow.color;
			// Shadow alpha goes to 0 here and back to 1 when DoMove lands the character.
			character.Shadow.color = new Color(shadowColor.r,shadowColor.g,shadowColor.b,0);
			BuffSystem.GetInstance().AddSingleBuff(new BuffInfo(antiFreezeBuff),character,character);
			// LosingControl turns the trigger collider back off.
			character.Collider2D.isTrigger = true;
		}
		#endregion

		#region implemented abstract members of Movement
		public override bool LosingControl ()
		{
			BuffSystem.GetInstance().ForceRemoveSingleBuff(BuffType.Buff_AntiFreeze_Temp,character);
			character.Collider2D.isTrigger = false;
			return false;
		}
		#endregion

		#region implemented abstract members of Movement
		public override bool ForceMaintainControl ()
		{
			return forceControl;
		}
		#endregion
	}
}
