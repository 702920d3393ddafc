using System.Collections;
using Spine.Unity;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 动画桥: sits on the character's "Skeleton" and registers itself as the Character's
    /// AnimationBridge. It plays the clip named by each new AnimationState, ends an AI attack
    /// when its clip completes, ends a knock-up when the landing clip completes, holds the clips
    /// for hit-stop and freeze, and returns the dead unit to the pool.
    /// </summary>
    public class AnimationBridge : MonoBehaviour
    {
        [Header("每次命中的卡顿时间(秒)")]
        public float stuckTimePerHit = 0.05f;

        protected Character character;

        private bool paused;

        private float stuckTime;

        public SkeletonAnimation[] SkeletonAnimation { get; protected set; }

        void Awake()
        {
            character = GetComponentInParent<Character>();
            SkeletonAnimation = GetComponentsInChildren<SkeletonAnimation>(true);
            character.AnimationBridge = this;
            character.ChangeAnimationState += OnChangeAnimationState;
            // The first skeleton is the body; its clips decide when an action is over.
            if (SkeletonAnimation.Length > 0)
            {
                SkeletonAnimation[0].AnimationState.Complete += OnComplete;
            }
        }

        void OnEnable()
        {
            // A unit taken from the pool starts unpaused.
            paused = false;
            stuckTime = 0;
            ApplyTimeScale();
        }

        void Update()
        {
            if (stuckTime > 0)
            {
                stuckTime -= Time.deltaTime;
                if (stuckTime <= 0)
                {
                    ApplyTimeScale();
                }
            }
        }

        /// <summary>
        /// NONE keeps the clip that is playing.
        /// </summary>
        private void OnChangeAnimationState(object sender, AnimationEventArgs e)
        {
            if (e.State == AnimationState.NONE)
            {
                return;
            }
            bool loop = IsLoop(e.State);
            for (int i = 0; i < SkeletonAnimation.Length; i++)
            {
                SkeletonAnimation[i].loop = loop;
                SkeletonAnimation[i].AnimationState.SetAnimation(0, e.State.ToString(), loop);
            }
        }

        /// <summary>
        /// Actions that end with their clip play it once.
        /// </summary>
        private static bool IsLoop(AnimationState state)
        {
            switch (state)
            {
                case AnimationState.ATTACK0:
                case AnimationState.ATTACK1:
                case AnimationState.DAMAGE:
                case AnimationState.DEAD:
                case AnimationState.STANDUP:
                case AnimationState.FLY3:
                    return false;
                default:
                    return true;
            }
        }

        private void OnComplete(Spine.TrackEntry trackEntry)
        {
            if (trackEntry.TrackIndex != 0)
            {
                return;
            }
            string clip = trackEntry.animation.name;
            Attacks attacks = character.Attacks;
            if (attacks != null && character.ActiveAttack == attacks && clip == attacks.AnimationState.ToString())
            {
                attacks.FinishAttack();
            }
            else if (clip == AnimationState.FLY3.ToString() && character.BlastUpMovement != null && character.CurrentMovement == character.BlastUpMovement)
            {
                character.BlastUpMovement.FinishBlastUp();
            }
        }

        /// <summary>
        /// 命中卡顿: the clips stop for stuckTimePerHit seconds per target hit.
        /// </summary>
        public void AnimationStuck(int hits)
        {
            stuckTime = Mathf.Max(stuckTime, hits * stuckTimePerHit);
            ApplyTimeScale();
        }

        public void Pause()
        {
            paused = true;
            ApplyTimeScale();
        }

        public void UnPause()
        {
            paused = false;
            ApplyTimeScale();
        }

        private void ApplyTimeScale()
        {
            float timeScale = paused || stuckTime > 0 ? 0 : 1;
            for (int i = 0; i < SkeletonAnimation.Length; i++)
            {
                SkeletonAnimation[i].timeScale = timeScale;
            }
        }

        /// <summary>
        /// Waits for the death clip, which starts on the frame the death movement takes
        /// control, then recycles the unit.
        /// </summary>
        public IEnumerator RecycleAfterDeathAnimationComplete()
        {
            yield return null;
            Spine.TrackEntry trackEntry = SkeletonAnimation[0].AnimationState.GetCurrent(0);
            if (trackEntry != null)
            {
                yield return Yielders.GetWaitForSeconds(trackEntry.animation.duration);
            }
            RecycleCadaver();
        }

        /// <summary>
        /// 回收尸体: returns the unit to the pool at once.
        /// </summary>
        public void RecycleCadaver()
        {
            if (!character.isPooled)
            {
                ResourceManager.Instance.ReturnObjectToPool(character.gameObject);
            }
        }
    }
}
