using System.Collections;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Buff基类: a component on the goal character. Init starts the buff; after
    /// BuffData.duration seconds it is removed, and every BuffData.interval seconds DoBuff runs.
    /// A duration or interval of float.MaxValue never ends or ticks.
    /// </summary>
    public class Buff : MonoBehaviour
    {
        public BuffData buffData;

        protected BuffInfo buffInfo;

        /// <summary>
        /// 施加者
        /// </summary>
        protected Character character_causer;

        /// <summary>
        /// 承受者
        /// </summary>
        protected Character character_goal;

        public virtual void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
        {
            this.buffInfo = buffInfo;
            buffData = buffInfo.BuffData;
            this.character_causer = character_causer;
            this.character_goal = character_goal;

            StopAllCoroutines();
            if (buffData.duration < float.MaxValue)
            {
                StartCoroutine(WaitForRemove());
            }
            if (buffData.interval > 0 && buffData.interval < float.MaxValue)
            {
                StartCoroutine(Tick());
            }
        }

        /// <summary>
        /// 结束buff: undoes its effect, takes it off the goal's buff list and destroys it.
        /// </summary>
        public void Remove()
        {
            OnRemove();
            character_goal.BuffList.Remove(this);
            // Disabled at once, since Destroy only takes effect at the end of the frame.
            enabled = false;
            Destroy(this);
        }

        protected virtual void OnRemove()
        {
        }

        protected virtual void DoUpdate()
        {
        }

        protected virtual void DoLateUpdate()
        {
        }

        /// <summary>
        /// 每 interval 秒执行一次
        /// </summary>
        protected virtual void DoBuff()
        {
        }

        void Update()
        {
            DoUpdate();
        }

        void LateUpdate()
        {
            DoLateUpdate();
        }

        IEnumerator WaitForRemove()
        {
            yield return Yielders.GetWaitForSeconds(buffData.duration);
            Remove();
        }

        IEnumerator Tick()
        {
            while (true)
            {
                yield return Yielders.GetWaitForSeconds(buffData.interval);
                DoBuff();
            }
        }
    }
}
