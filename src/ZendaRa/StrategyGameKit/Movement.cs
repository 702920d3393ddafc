using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 角色动作基类. The Character runs one movement at a time: the one whose characterState
    /// matches its State, unless the active one forces itself to keep control. Each frame the
    /// active movement's DoMove runs and its AnimationState becomes the Character's.
    /// </summary>
    public class Movement : MonoBehaviour
    {
        protected Character character;

        protected AnimationBridge animationBridge;

        /// <summary>
        /// 为真时保持控制权, see ForceMaintainControl
        /// </summary>
        protected bool forceControl;

        /// <summary>
        /// 该动作对应的角色状态
        /// </summary>
        [HideInInspector]
        public CharacterState characterState;

        public virtual AnimationState AnimationState
        {
            get { return AnimationState.IDLE0; }
        }

        public virtual int AnimationPriority
        {
            get { return 0; }
        }

        public virtual bool ShouldSnapToGround
        {
            get { return true; }
        }

        /// <summary>
        /// Runs on every spawn, after Reset on reuse.
        /// </summary>
        public virtual Movement Init(Character character)
        {
            this.character = character;
            animationBridge = character.AnimationBridge;
            return this;
        }

        public virtual void Reset()
        {
            forceControl = false;
        }

        public virtual bool DoMove()
        {
            return true;
        }

        public virtual void GainingControl()
        {
        }

        /// <summary>
        /// 返回真则拒绝交出控制权, and the switch is tried again next frame.
        /// </summary>
        public virtual bool LosingControl()
        {
            return false;
        }

        public virtual bool ForceMaintainControl()
        {
            return forceControl;
        }

        public virtual void SwitchDirection()
        {
        }
    }
}
