/*
 * Wraps the plugins behind one singleton: Unity Ads for rewarded and interstitial video, the store
 * controller for purchases, and Firebase Analytics for events. Each method hands off to a plugin
 * and returns at once; results arrive only through the callbacks passed in.
 */
using System;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    /// <summary>
    /// 第三方插件的入口：Unity 广告（激励视频、插屏）、商店内购和 Firebase 统计（含排行榜分数上报）
    /// </summary>
    public class PluginManager : Singleton<PluginManager>
    {
        private const string RewardedVideoPlacement = "rewardedVideo";
        private const string InterstitialPlacement = "video";

        /// <summary>
        /// 当前能播激励视频的渠道
        /// </summary>
        public RewardVideoChanel AvailableRewardVideoChanel()
        {
            // Unity Ads is the only channel checked; if its rewarded placement is not ready, None
            // is returned.
            return Advertisement.IsReady(RewardedVideoPlacement) ? RewardVideoChanel.UNITY : RewardVideoChanel.None;
        }

        /// <summary>
        /// 播放激励视频，只有看完才回调 onCompleted
        /// </summary>
        public void ShowRewardAds(Action onCompleted, RewardVideoChanel chanel)
        {
            // Only the UNITY channel is handled; any other channel shows nothing and never calls
            // onCompleted.
            switch (chanel)
            {
                case RewardVideoChanel.UNITY:
                    ShowOptions options = new ShowOptions();
                    options.resultCallback = delegate (ShowResult result)
                    {
                        // Skipped or failed views give no reward; onCompleted runs only on
                        // ShowResult.Finished.
                        if (result == ShowResult.Finished)
                        {
                            onCompleted();
                        }
                    };
                    Advertisement.Show(RewardedVideoPlacement, options);
                    break;
            }
        }

        /// <summary>
        /// 向商店购买商品，onResult 收到是否已付款
        /// </summary>
        public void BuyProduct(string productId, Action<bool> onResult)
        {
            StoreController.InitiatePurchase(productId, onResult);
        }

        /// <summary>
        /// 播放插屏广告
        /// </summary>
        public void RequestInterstitial(AdsPosition position)
        {
            // The ad is shown without a readiness check, and the Firebase event logs the
            // requesting position either way.
            Advertisement.Show(InterstitialPlacement);
            FirebaseAnalytics.LogEvent("interstitial", "position", position.ToString());
        }

        /// <summary>
        /// 上报玩家当前的数据
        /// </summary>
        public void GameStatiscsData()
        {
            // Sends one Firebase event per figure, each with its value as a string parameter; the
            // high score comes from PlayerPrefs and is 0 when no such key is stored.
            StrategyGameProfile profile = StrategyGameData.Instance.profile;
            FirebaseAnalytics.LogEvent("statistics_gold", "gold", profile.Gold.ToString());
            FirebaseAnalytics.LogEvent("statistics_diamond", "diamond", profile.Diamond.ToString());
            FirebaseAnalytics.LogEvent("statistics_ads", "ads_count", profile.AdsCount.ToString());
            FirebaseAnalytics.LogEvent("statistics_main_mission", "stage", profile.MainMissionProgress);
            FirebaseAnalytics.LogEvent("statistics_high_score", "score", PlayerPrefs.GetInt("HighScore").ToString());
        }

        /// <summary>
        /// 上报无尽模式的分数到排行榜
        /// </summary>
        public void SubmitScore(int score)
        {
            // The score is sent as the string parameter of a post_score event.
            FirebaseAnalytics.LogEvent("post_score", "score", score.ToString());
        }
    }
}
