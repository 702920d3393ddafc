using UnityEngine;
using UnityEngine.UI;
using Xunit;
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

        static Transform UI(string path) => GameObject.FindWithTag("UIRoot").transform.Find(path);

        static string GuideText() => UI("GuideView/conversation/Text")?.GetComponent<Text>().text;

        static int Gold => StrategyGameData.Instance.profile.Gold;

        [Fact]
        public void ANewGameShowsTheFirstGuideStepOverTheMenu()
        {
            StartHome();
            Assert.Equal("HomeSceneMainMenuView", Singleton<ContextManager>.Instance.PeekStackTopView());
            Assert.Equal("Tap Play to start your first battle.", GuideText());
            Assert.NotNull(GuideView_.Instance);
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
