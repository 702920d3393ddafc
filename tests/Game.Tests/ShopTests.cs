/*
 * Checks purchases and rewards reached from the home menu: diamond packs, the first-purchase
 * offer, the gold lottery, the ad reward and the common tip. StartHome here returns the profile,
 * whose Diamond, Gold and AdsCount are read before and after each action.
 * StoreController.AnswerPaid(true) makes one test's store answer paid, so the paid and unpaid
 * outcomes of the same button are compared in pairs.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameRun;
using ZendaRa;
using ZendaRa.StrategyGameKit;

namespace Game.Tests
{
    /// <summary>
    /// The shop, the first-purchase pack, the gold lottery, the ad rewards and the tip dialogs,
    /// each reached from the home menu after the boot. The store answers unpaid unless a test
    /// tells it to answer paid.
    /// </summary>
    public class ShopTests
    {
        [Fact]
        public void AnUnpaidPackLeavesTheDiamondsAndTheShopOpen()
        {
            StrategyGameProfile profile = StartHome();
            int diamond = profile.Diamond;
            Engine.Click("HomeSceneMainMenuView/diamond");
            Assert.Equal("Shop", TopView());

            // Unpaid, the pack's button leaves diamonds unchanged and the shop stays on top.
            Engine.Click("Shop/box1 (1)/Button");
            Assert.Equal(diamond, profile.Diamond);
            Assert.Equal("Shop", TopView());
        }

        [Fact]
        public void APaidPackAddsItsDiamondsAndClosesTheShop()
        {
            StrategyGameProfile profile = StartHome();
            StoreController.AnswerPaid(true);
            int diamond = profile.Diamond;
            Engine.Click("HomeSceneMainMenuView/diamond");
            // The third box's label, "x6480", gives the amount the paid purchase must add.
            Assert.Equal("x6480", UI("Shop/box1 (3)/Text").GetComponent<Text>().text);

            Engine.Click("Shop/box1 (3)/Button");
            Assert.Equal(diamond + 6480, profile.Diamond);
            Assert.Equal("HomeSceneMainMenuView", TopView());
            // After the shop closes, the menu's diamond label must show the new total.
            Assert.Equal(profile.Diamond.ToString(), UI("HomeSceneMainMenuView/diamond/Text").GetComponent<Text>().text);
        }

        [Fact]
        public void AnUnpaidFirstPurchaseClosesAndKeepsTheOffer()
        {
            StrategyGameProfile profile = StartHome();
            int diamond = profile.Diamond, gold = profile.Gold;
            Engine.Click("HomeSceneMainMenuView/FirstBuy");
            Assert.Equal("FirstPurchase", TopView());

            // Unpaid, the offer view closes but FirstBuy stays visible, so the offer can still be
            // taken.
            Engine.Click("FirstPurchase/BG/Button");
            Assert.Equal(diamond, profile.Diamond);
            Assert.Equal(gold, profile.Gold);
            Assert.Equal("HomeSceneMainMenuView", TopView());
            Assert.True(UI("HomeSceneMainMenuView/FirstBuy").gameObject.activeSelf);
        }

        [Fact]
        public void APaidFirstPurchaseAddsItsRewardAndHidesTheOffer()
        {
            StrategyGameProfile profile = StartHome();
            StoreController.AnswerPaid(true);
            int diamond = profile.Diamond, gold = profile.Gold;
            Engine.Click("HomeSceneMainMenuView/FirstBuy");
            Engine.Click("FirstPurchase/BG/Button");

            // Paid, the offer gives 200 diamonds and 2000 gold and hides FirstBuy.
            Assert.Equal(diamond + 200, profile.Diamond);
            Assert.Equal(gold + 2000, profile.Gold);
            Assert.Equal("HomeSceneMainMenuView", TopView());
            Assert.False(UI("HomeSceneMainMenuView/FirstBuy").gameObject.activeSelf);
        }

        [Fact]
        public void ADrawTakesTheCostAddsRandomGoldAndShowsIt()
        {
            StrategyGameProfile profile = StartHome();
            int diamond = profile.Diamond, gold = profile.Gold;
            Engine.Click("HomeSceneMainMenuView/gold");
            // The draw is exchange, then the confirm view's right button.
            Engine.Click("AcitivityView/bg/Button_exchange");
            Engine.Click("AcitivityConfirmView/bg/Button_right");

            Assert.Equal("CongratulationView", TopView());
            // A draw costs 20 diamonds and wins between 100 and 1999 gold. The text shows "+" and
            // the amount, e.g. "+350" for 350 won.
            Assert.Equal(diamond - 20, profile.Diamond);
            int won = profile.Gold - gold;
            Assert.InRange(won, 100, 1999);
            Assert.Equal("+" + won, UI("CongratulationView/bg/gold/Text").GetComponent<Text>().text);

            // Confirming returns to the activity view.
            Engine.Click("CongratulationView/bg/Button_confirm");
            Assert.Equal("AcitivityView", TopView());
        }

        [Fact]
        public void ADrawWithTooFewDiamondsShowsTheTip()
        {
            StrategyGameProfile profile = StartHome();
            // 19 is one under the draw's cost of 20, so the tip shows and neither currency
            // changes.
            profile.Diamond = 19;
            int gold = profile.Gold;
            Engine.Click("HomeSceneMainMenuView/gold");
            Engine.Click("AcitivityView/bg/Button_exchange");
            Engine.Click("AcitivityConfirmView/bg/Button_right");

            Assert.Equal("NoDiamondTipView", TopView());
            Assert.Equal(19, profile.Diamond);
            Assert.Equal(gold, profile.Gold);
        }

        [Fact]
        public void TheAdRewardGivesGoldAndACreditThenWaitsForItsInterval()
        {
            StrategyGameProfile profile = StartHome();
            int gold = profile.Gold;
            Engine.Click("HomeSceneMainMenuView/adsReward/Button");
            Engine.Click("AdsRewardView/bg/Button_confirm");

            // The ad reward pays 200 gold and one ad credit, then hides its button.
            Assert.Equal(gold + 200, profile.Gold);
            Assert.Equal(1, profile.AdsCount);
            Assert.Equal("HomeSceneMainMenuView", TopView());
            Assert.False(UI("HomeSceneMainMenuView/adsReward").gameObject.activeSelf);

            // Backdating stampKey by 300 makes the wait look over. Opening and closing settings
            // makes the menu show the reward button again.
            PlayerPrefs.SetInt("stampKey", TimeManager.Instance.TimeStamp - 300);
            Engine.Click("HomeSceneMainMenuView/btn_setting");
            Engine.Click("SettingView/bg/Button_close");
            Assert.True(UI("HomeSceneMainMenuView/adsReward").gameObject.activeSelf);
        }

        [Fact]
        public void ACommonTipWithTheAdOptionWatchesAnAdAndCloses()
        {
            StrategyGameProfile profile = StartHome();
            Engine.Click("HomeSceneMainMenuView/embattle");
            Engine.Click("FightCharacterSelectView/bg/skillbg/slot1/lock");
            // The slot costs ad credits that a new game does not have.
            Engine.Click("BuySlotView/bg/ButtonAds");
            // The common tip shown here hides Button_confirm and leaves the ad option.
            Assert.Equal("CommonTipView", TopView());
            Assert.False(UI("CommonTipView/bg/Button_confirm").gameObject.activeSelf);

            // Watching gives one credit and returns to BuySlotView.
            Engine.Click("CommonTipView/bg/Button_ads");
            Assert.Equal(1, profile.AdsCount);
            Assert.Equal("BuySlotView", TopView());
        }
    }
}
