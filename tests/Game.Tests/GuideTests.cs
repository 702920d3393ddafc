using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameRun;
using ZendaRa;
using ZendaRa.StrategyGameKit;

namespace Game.Tests
{
    /// <summary>
    /// The tutorial guide over a new game, and the daily sign-in gift of the home menu.
    /// </summary>
    public class GuideTests
    {
        static string StartHome(string save = null)
        {
            save = GameRun.Start("LoadingScene", save);
            GameRun.Frames(10);
            return save;
        }

        static string GuideText() => UI("GuideView/conversation/Text")?.GetComponent<Text>().text;

        static string Step(string id) => StrategyGameData.Instance.guideDataConfig.guideDataDictionary[id].converstationContext;

        static int Gold => StrategyGameData.Instance.profile.Gold;

        [Fact]
        public void ANewGameShowsTheFirstGuideStepOverTheMenu()
        {
            StartHome();
            Assert.Equal("HomeSceneMainMenuView", Singleton<ContextManager>.Instance.PeekStackTopView());
            Assert.Equal(Step("11001"), GuideText());
            Assert.NotNull(GuideView_.Instance);
        }

        [Fact]
        public void FollowingTheGuideWalksIntoTheFirstFightAndBack()
        {
            StartHome();
            Engine.Click("HomeSceneMainMenuView/play");
            Engine.Click("MapView/1001");
            Engine.Click("LevelInfo/bg/Button");
            GameRun.Frames(5);
            Assert.Equal("FightView", Singleton<ContextManager>.Instance.PeekStackTopView());
            Assert.Equal(Step("11005"), GuideText());

            Engine.Click("GuideView/mask");
            for (int i = 0; i < 5000 && UI("WinView") == null; i++) Engine.Frame();
            GameRun.Frames(1);
            Assert.Equal(Step("11006"), GuideText());

            Engine.Click("WinView/WinViewBG/ButtonQuit");
            GameRun.Frames(10);
            Assert.Equal(Step("11007"), GuideText());

            Engine.Click("MapView/btn_return");
            GameRun.Frames(1);
            Assert.Equal(Step("11008"), GuideText());
        }

        [Fact]
        public void AFinishedStepIsNotShownAgainAfterARestart()
        {
            string save = StartHome();
            Engine.Click("HomeSceneMainMenuView/play");

            StartHome(save);
            Assert.NotEqual(Step("11001"), GuideText());
            Assert.Equal(Step("11003"), GuideText());
        }

        [Fact]
        public void TodaysSignInGiftGivesItsGold()
        {
            StartHome();
            int gold = Gold;
            Engine.Click("HomeSceneMainMenuView/signin");
            Assert.True(Engine.Click("SignView/bg/Button_sign"));
            Assert.Equal(gold + 100, Gold);
        }

        [Fact]
        public void ASecondSignInTheSameDayIsRefused()
        {
            StartHome();
            Engine.Click("HomeSceneMainMenuView/signin");
            Engine.Click("SignView/bg/Button_sign");
            Engine.Click("SignView/bg/Button_close");
            int gold = Gold;

            Engine.Click("HomeSceneMainMenuView/signin");
            Assert.False(Engine.Click("SignView/bg/Button_sign"));
            Assert.Equal(gold, Gold);
        }

        [Fact]
        public void TheLastDaysSignInHidesTheButton()
        {
            GameRun.Start("LoadingScene");
            // Two of the three gifts were claimed, the last one yesterday.
            PlayerPrefs.SetInt("signincount", 2);
            PlayerPrefs.SetInt("signinday", TimeManager.Instance.TimeStamp / 86400 - 1);
            GameRun.Frames(10);
            int gold = Gold;

            Engine.Click("HomeSceneMainMenuView/signin");
            Engine.Click("SignView/bg/Button_sign");

            Assert.Equal(gold + 300, Gold);
            Assert.False(UI("HomeSceneMainMenuView/signin").gameObject.activeSelf);
        }
    }
}
