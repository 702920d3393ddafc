/*
 * Sets up a button that plays a reward ad, adds one to the profile's AdsCount when the ad
 * completes, and then runs the success callback. Init labels the button from the given
 * localization key, or from key "19" when no reward video channel is available.
 */
using System;
using ZendaRa.StrategyGameKit;
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa
{
    /// <summary>
    /// 主城的看广告
    /// </summary>
    public class ButtonWatchAds : MonoBehaviour
    {
        const string adsUnAvailableKey = "19";

        public Button button;
        public Text buttonText;

        private string adsAvailableKey = string.Empty;

        public void Init(string ltlocalizationKey, Action successEvent)
        {
            adsAvailableKey = ltlocalizationKey;
            // The channel is queried once here and captured by the click handler, so every click
            // asks for that same channel.
            RewardVideoChanel rvc = PluginManager.Instance.AvailableRewardVideoChanel();
            buttonText.text = rvc == RewardVideoChanel.None ? LTLocalization.GetText(adsUnAvailableKey) : LTLocalization.GetText(adsAvailableKey);
            // buttonText is set before the Button check, so the label updates even when no Button
            // is found.
            var btn = GetComponent<Button>();

            if (btn == null)
            {
                Debug.LogError("Ads Button 为空");
                return;
            }

            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(delegate
            {
                AudioManager.Instance.PlayTone("UI_Click");
                PluginManager.Instance.ShowRewardAds(delegate
                {
                    StrategyGameData.Instance.profile.AdsCount++;
                    if (successEvent != null)
                    {
                        successEvent();
                    }
                }, rvc);
            });
        }
    }
}
