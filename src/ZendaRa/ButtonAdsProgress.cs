/*
 * Drives an ad-watching button with a progress bar and an "x/y" label that count toward an item's
 * adsNeed. Init stores the item and a finished callback, draws the progress, and wires a click
 * that plays a reward ad. When the ad completes, the counters go up, the display is redrawn, the
 * virtual OnAdsFinished hook is called and then the callback runs. Items flagged privateAds show
 * their own AdsFinished as progress, while others show the shared profile AdsCount.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    /// <summary>
    /// 用于给升级按钮脚本写的广告游戏物体
    /// </summary>
    public class ButtonAdsProgress : MonoBehaviour
    {
        public Image progressBar; //进度条
        public Text progressText; //文本框

        private ZendaRaObject zendaRaObject;

        private Action adsFinishedEvent;

        private void OnEnable()
        {
            // Redraws on every enable. Before Init has stored an item, the null check in Refresh
            // makes this do nothing.
            Refresh();
        }

        private void OnDisable()
        {

        }

        /// <summary>
        /// 刷新UI
        /// </summary>
        public virtual void Refresh()
        {
            if (zendaRaObject == null)
            {
                return;
            }

            int adsCount = 0;

            // The progress source is the item's own AdsFinished when privateAds is set, and the
            // profile's shared AdsCount otherwise.
            if (zendaRaObject.privateAds)
            {
                adsCount = zendaRaObject.AdsFinished;
                if (progressBar != null)
                {
                    // The int is cast to float before dividing so the fill is fractional. For
                    // example, 3 of 5 ads gives a fill of 0.6 and the label "3/5".
                    progressBar.fillAmount = (float)adsCount / zendaRaObject.adsNeed;
                }
                if (progressText != null)
                {
                    progressText.text = adsCount + "/" + zendaRaObject.adsNeed;
                }
            }
            else
            {
                adsCount = StrategyGameData.Instance.profile.AdsCount;
                if (progressBar != null)
                {
                    progressBar.fillAmount = (float)adsCount / zendaRaObject.adsNeed;
                }
                if (progressText != null)
                {
                    progressText.text = adsCount + "/" + zendaRaObject.adsNeed;
                }
            }
        }

        /// <summary>
        /// 广告结束之后的处理
        /// </summary>
        public virtual void OnAdsFinished()
        {

        }

        /// <summary>
        /// Virtual so subclasses can change setup. zendaRaObject must be non-null, since privateAds
        /// is read from it below.
        /// </summary>
        public virtual void Init(ZendaRaObject zendaRaObject, Action finishedEvent)
        {
            this.zendaRaObject = zendaRaObject;

            this.adsFinishedEvent = finishedEvent;

            var btn = GetComponent<Button>();

            if (btn == null)
            {
                Debug.LogError("Ads Button 为空");
                return;
            }

            Refresh();

            // Clearing listeners added from script means reinitialising leaves one ad request per
            // click.
            btn.onClick.RemoveAllListeners();

            if (zendaRaObject.privateAds)
            {
                btn.onClick.AddListener(delegate
                {
                    AudioManager.Instance.PlayTone("UI_Click");
                    PluginManager.Instance.ShowRewardAds(delegate
                    {
                        // Private progress and the shared count both rise by one, so a private ad
                        // also adds to the AdsCount that ButtonAds spends from.
                        zendaRaObject.AdsFinished++;
                        StrategyGameData.Instance.profile.AdsCount++;
                        Refresh();
                        // Refresh has already run, so the hook and the callback see the display
                        // showing the new count.
                        OnAdsFinished();
                        if (adsFinishedEvent != null)
                        {
                            adsFinishedEvent();
                        }
                    }, RewardVideoChanel.UNITY);
                });
            }
            else
            {
                btn.onClick.AddListener(delegate
                {
                    AudioManager.Instance.PlayTone("UI_Click");
                    PluginManager.Instance.ShowRewardAds(delegate
                    {
                        StrategyGameData.Instance.profile.AdsCount++;
                        Refresh();
                        OnAdsFinished();
                        if (adsFinishedEvent != null)
                        {
                            adsFinishedEvent();
                        }
                    }, RewardVideoChanel.UNITY);
                });
            }

        }
    }
}
