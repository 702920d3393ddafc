using System;
using System.Collections;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 掉落的金币或钻石: jumps from the dead unit to its landing point, rests, then flies to the
    /// counter in the fight view. The first item of a drop credits the whole drop to the run's
    /// totals and the profile, and tells the view.
    /// </summary>
    public class GoldItem : PoolObject
    {
        /// <summary>
        /// 跳起高度
        /// </summary>
        public float jumpHeight = 1f;

        /// <summary>
        /// 落地后停留时间
        /// </summary>
        public float restTime = 0.3f;

        /// <summary>
        /// 飞向计数框的时间
        /// </summary>
        public float collectTime = 0.5f;

        private GameCashType cashType;

        private DropItem dropItem;

        private bool isFirst;

        public void Init(Vector3 bornPosition, Vector3 landPosition, float flyTime, GameCashType cashType, CharacterType ownerType, DropItem dropItem, bool isFirst)
        {
            this.cashType = cashType;
            this.dropItem = dropItem;
            this.isFirst = isFirst;
            transform.position = bornPosition;
            StopAllCoroutines();
            StartCoroutine(Fly(bornPosition, landPosition, flyTime));
        }

        private IEnumerator Fly(Vector3 bornPosition, Vector3 landPosition, float flyTime)
        {
            for (float t = 0; t < flyTime; t += Time.deltaTime)
            {
                float k = t / flyTime;
                transform.position = Vector3.Lerp(bornPosition, landPosition, k) + new Vector3(0, jumpHeight * 4 * k * (1 - k), 0);
                yield return null;
            }
            transform.position = landPosition;
            yield return Yielders.GetWaitForSeconds(restTime);

            // The counter's position is kept in screen coordinates.
            Vector3 uiPosition = cashType == GameCashType.DIAMOND ? DropPackManager.Instance.UI_diamond_position : DropPackManager.Instance.UI_gold_position;
            Vector3 target = Camera.main.ScreenToWorldPoint(uiPosition);
            target.z = landPosition.z;
            for (float t = 0; t < collectTime; )
            {
                t += Time.deltaTime;
                transform.position = Vector3.Lerp(landPosition, target, t / collectTime);
                yield return null;
            }

            if (isFirst)
            {
                Collect();
            }
            ResourceManager.Instance.ReturnObjectToPool(gameObject);
        }

        private void Collect()
        {
            if (cashType == GameCashType.DIAMOND)
            {
                DropPackManager.Instance.TotalDiamond += dropItem.currency;
                StrategyGameData.Instance.profile.Diamond += dropItem.currency;
                XJEventManager.Instance.PostNotification(XJEventType.CHANGE_DIAMOND, this, EventArgs.Empty);
            }
            else
            {
                DropPackManager.Instance.TotalGold += dropItem.currency;
                StrategyGameData.Instance.profile.Gold += dropItem.currency;
                XJEventManager.Instance.PostNotification(XJEventType.CHANGE_GOLD, this, EventArgs.Empty);
            }
        }
    }
}
