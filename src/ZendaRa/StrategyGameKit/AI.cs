using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// AI基类. Each frame the Character asks UpdateTimer, or else Sense, whether to decide now,
    /// and then takes the state Decide returns. The default AI never decides, so the unit keeps
    /// the state it is given.
    /// </summary>
    public class AI : MonoBehaviour
    {
        protected Character character;

        /// <summary>
        /// 最近一次被击中的部位
        /// </summary>
        public virtual CharacterPart DamagePart { get; set; }

        /// <summary>
        /// 当前目标
        /// </summary>
        public virtual Character CurrentTarget { get; set; }

        /// <summary>
        /// Runs before Init when a pooled unit is used again.
        /// </summary>
        public virtual void Reset()
        {
            DamagePart = CharacterPart.Body;
            CurrentTarget = null;
        }

        public virtual void Init(Character character)
        {
            this.character = character;
        }

        /// <summary>
        /// 为真时本帧必须决策
        /// </summary>
        public virtual bool UpdateTimer()
        {
            return false;
        }

        /// <summary>
        /// 感知: 为真时本帧进行决策
        /// </summary>
        public virtual bool Sense()
        {
            return false;
        }

        /// <summary>
        /// 决策: the state the character takes
        /// </summary>
        public virtual CharacterState Decide()
        {
            return character.State;
        }

        public virtual void Damaged(DamageInfo info)
        {
            DamagePart = info.CharacterPart;
        }

        public virtual void Killed(DamageInfo info)
        {
        }

        public virtual void OnGameWin(object sender, EventArgs e)
        {
        }

        public virtual void OnGameFail(object sender, EventArgs e)
        {
        }
    }
}
