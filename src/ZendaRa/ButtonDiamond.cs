/*
 * Sets up an upgrade button paid for with diamonds, built the same way as the gold button but
 * reading Diamond and diamondNeed. Init stores the item and the full-level flag, draws either the
 * disabled full-level state or the red or green price, and installs a click handler that spends
 * diamonds or pushes a tip. While enabled, diamondRefresh follows the profile's diamond event and
 * recolours the price from the stored item, so Init must come first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    /// <summary>
    /// 用于给升级按钮脚本写的钻石游戏物体
    /// </summary>
    public class ButtonDiamond : MonoBehaviour
    {
        //文本框
        public Text coinText;  //钻石数量
        public Text coinDescribeText; //文本
        public Image coinImg; //钻石图片（找不到图片资源可以只有数量）

        /// <summary>
        /// Read by diamondRefresh for its diamondNeed.
        /// </summary>
        private ZendaRaObject zendaRaObject;
        private bool isFullLevel;

        private void OnEnable()
        {
            StrategyGameData.Instance.profile.diamondRefreshEvent += diamondRefresh;
        }

        private void OnDisable()
        {
            if (StrategyGameData.Instance != null)
            {
                StrategyGameData.Instance.profile.diamondRefreshEvent -= diamondRefresh;
            }
        }

        /// <summary>
        /// 刷新UI
        /// </summary>
        /// <param name="gap"></param>
        private void diamondRefresh(int gap)
        {
            // Without coinText nothing is shown, and the full-level text stays white.
            if (coinText == null || isFullLevel)
            {
                return;
            }
            // Only the current total matters, not gap. For example, Diamond 4 against diamondNeed
            // 5 is red, and 5 or more is green.
            if (StrategyGameData.Instance.profile.Diamond < zendaRaObject.diamondNeed)
            {
                coinText.color = Color.red;
                coinDescribeText.color = Color.red;
            }
            else
            {
                coinText.color = Color.green;
                coinDescribeText.color = Color.green;
            }
        }

        /// <summary>
        /// A null item returns before anything is stored, so the earlier item, flag and handler
        /// remain.
        /// </summary>
        public void Init(ZendaRaObject zendaRaObject, Action successEvent, bool isFullLevel = false)
        {
            if (zendaRaObject == null)
            {
                return;
            }

            this.zendaRaObject = zendaRaObject;
            this.isFullLevel = isFullLevel;
            // The Button has to share this GameObject; otherwise the error is logged and no click
            // handler is wired.
            var btn = GetComponent<Button>();

            if (btn == null)
            {
                Debug.LogError("CoinButton 为空");
                return;
            }

            // Both texts are used together here, so coinDescribeText must be assigned whenever
            // coinText is.
            if (coinText != null)
            {
                if (isFullLevel)
                {
                    btn.enabled = false;
                    // In the full-level state, the first shared UI sprite replaces the background,
                    // the price and icon are hidden, and the label uses key "21".
                    btn.image.sprite = WiardGameData.Instance.UISpriteArray.mySprites[0];
                    this.coinText.color = Color.white;
                    this.coinDescribeText.color = Color.white;
                    this.coinText.gameObject.SetActive(false);
                    if (coinImg != null)
                    {
                        this.coinImg.gameObject.SetActive(false);
                    }
                    coinDescribeText.text = LTLocalization.GetText("21");
                }
                else
                {
                    if (StrategyGameData.Instance.profile.Diamond < zendaRaObject.diamondNeed)
                    {
                        this.coinText.color = Color.red;
                        this.coinDescribeText.color = Color.red;
                    }
                    else
                    {
                        this.coinText.color = Color.green;
                        this.coinDescribeText.color = Color.green;
                    }
                    // diamondNeed becomes its decimal text, so 5 shows as "5".
                    this.coinText.text = zendaRaObject.diamondNeed + string.Empty;
                    // A button shown at full level before is enabled and shows its price again.
                    btn.enabled = true;
                    this.coinText.gameObject.SetActive(true);
                    if (coinImg != null)
                    {
                        this.coinImg.gameObject.SetActive(true);
                    }
                }
            }



            // Only one handler from this script stays on the button after repeated Init calls.
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(delegate
            {
                AudioManager.Instance.PlayTone("UI_Click");
                // Spending needs Diamond to be at least diamondNeed. For example, 12 diamonds with
                // diamondNeed 5 leaves 7.
                if (StrategyGameData.Instance.profile.Diamond >= zendaRaObject.diamondNeed)
                {
                    StrategyGameData.Instance.profile.Diamond -= zendaRaObject.diamondNeed;
                    if (successEvent != null)
                    {
                        successEvent();
                    }
                }
                else
                {
                    // Too few diamonds: tip key "13" is pushed with only its last flag set, unlike
                    // the gold tip, and Diamond is unchanged.
                    Singleton<ContextManager>.Instance.Push(new CommonTipContext("13", false, false, true));
                }
            });

        }

    }


}
