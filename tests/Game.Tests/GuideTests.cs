/*
 * Drives the tutorial guide and the daily sign-in gift with simulated touches and frames. It
 * checks the guide text, the screen on top and the profile's gold. Each test boots a fresh run
 * through StartHome. A test that needs a restart passes back the save string from the first boot,
 * so guide progress carries over. FollowTheGuide is the shared driver: each frame it polls
 * GuideView_.Instance, records each new step with the view on top and touches that step's target.
 * The list it returns is the step order the whole-tutorial test compares.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameRun;
using ZendaRa;
using ZendaRa.StrategyGameKit;

namespace Game.Tests
{
    /// <summary>
    /// The tutorial guide over a new game, followed by touch, and the daily sign-in gift of the
    /// home menu.
    /// </summary>
    public class GuideTests
    {
        /// <summary>
        /// Boots from the loading scene, resuming from save when one is given. The ten frames let
        /// the home menu and any guide overlay come up before a test asserts. The returned save
        /// string is what a later restart passes back in.
        /// </summary>
        static string StartHome(string save = null)
        {
            save = GameRun.Start("LoadingScene", save);
            GameRun.Frames(10);
            return save;
        }

        /// <summary>
        /// The null-conditional yields null when no guide view is present, so a test can compare
        /// text even after the guide has closed.
        /// </summary>
        static string GuideText() => UI("GuideView/conversation/Text")?.GetComponent<Text>().text;

        /// <summary>
        /// The text a guide step should show, looked up by its step ID in the loaded guide config.
        /// </summary>
        static string Step(string id) => StrategyGameData.Instance.guideDataConfig.guideDataDictionary[id].converstationContext;

        static int Gold => StrategyGameData.Instance.profile.Gold;

        /// <summary>
        /// Touches each step as a player does, its button or else the overlay, and runs the fights
        /// and the endless run out, until the step "until" shows or the tutorial ends. Each step
        /// is listed with the screen on top when it showed.
        /// </summary>
        static List<string> FollowTheGuide(string until = null)
        {
            var steps = new List<string>();
            // The iteration cap bounds the loop, so a guide that stalls ends with a short list
            // instead of running forever.
            for (int i = 0; i < 40000; i++)
            {
                GuideData step = GuideView_.Instance?.guideData;
                // Each step is handled once. While it stays up, the last entry already starts with
                // its ID, so later frames on that step only advance the engine.
                if (step != null && (steps.Count == 0 || !steps[^1].StartsWith(step.ID)))
                {
                    // An entry is the ID, a space and the view on top, e.g. "11004 LevelInfo". The
                    // break on until comes before the touch, so the until step is listed but left
                    // untouched.
                    steps.Add(step.ID + " " + TopView());
                    if (step.ID == until) break;
                    GameRun.Frames(2);
                    // A step flagged touchButton is answered at its button path; any other step is
                    // answered by tapping the mask overlay.
                    Engine.Tap(step.touchButton ? step.buttonPath : "GuideView/mask");
                    // A step whose NextID and IDJump are both "99999" is treated as the last one,
                    // so the loop ends once it has been touched.
                    if (step.NextID == "99999" && step.IDJump == "99999") break;
                }
                else if (UI("StatsView") != null) Engine.Tap("StatsView/bg/btn_makesure");
                Engine.Frame();
            }
            return steps;
        }

        [Fact]
        public void ANewGameShowsTheFirstGuideStepOverTheMenuAndOnlyItsButtonTakesATouch()
        {
            // On a new game, step 11001 covers the menu. A tap on the settings button leaves both
            // the top view and the guide text unchanged, while the play button moves on to the map
            // and step 11003.
            StartHome();
            Assert.Equal("HomeSceneMainMenuView", TopView());
            Assert.Equal(Step("11001"), GuideText());

            Engine.Tap("HomeSceneMainMenuView/btn_setting");
            Assert.Equal("HomeSceneMainMenuView", TopView());
            Assert.Equal(Step("11001"), GuideText());

            Engine.Tap("HomeSceneMainMenuView/play");
            GameRun.Frames(2);
            Assert.Equal("MapView", TopView());
            Assert.Equal(Step("11003"), GuideText());
        }

        [Fact]
        public void TheWholeTutorialIsFollowedByTouchEachButtonOnTopAndEveryScreenItOpensClosed()
        {
            StartHome();

            // Every step of the tutorial, each paired with the screen it appeared over, in the
            // order a player meets them.
            List<string> steps = FollowTheGuide();

            Assert.Equal(new[]
            {
                "11001 HomeSceneMainMenuView", "11003 MapView", "11004 LevelInfo", "11005 FightView", "11006 WinView",
                "11007 MapView", "11008 HomeSceneMainMenuView", "12001 HomeSceneMainMenuView", "12002 HomeSceneMainMenuView",
                "13001 HomeSceneMainMenuView", "13002 FightCharacterSelectView", "13003 FightCharacterSelectView",
                "14001 HomeSceneMainMenuView", "14003 MapView", "14004 LevelInfo", "14006 WinView", "14007 MapView",
                "14008 HomeSceneMainMenuView", "15001 HomeSceneMainMenuView", "15002 MagicLabView", "15003 MagicLabView",
                "15004 MagicLabView", "16001 HomeSceneMainMenuView", "16002 FightCharacterSelectView",
                "16003 FightCharacterSelectView", "16004 HomeSceneMainMenuView", "16005 AcitivityView", "16006 AcitivityView",
                "17001 HomeSceneMainMenuView", "17003 MapView", "17004 LevelInfo", "17006 WinView", "17007 MapView",
                "17008 HomeSceneMainMenuView", "18001 HomeSceneMainMenuView", "18002 MapView", "18003 FightView",
                "18004 MapView", "19001 HomeSceneMainMenuView", "19002 PlayerInformationView", "20001 HomeSceneMainMenuView",
                "20002 UpgradePlayerView", "21001 HomeSceneMainMenuView", "21002 MagicLabView",
            }, steps);
            // The two frames after the final touch give the guide view time to go away before it
            // is checked for null.
            GameRun.Frames(2);
            Assert.Null(GuideView_.Instance);
            // Only active direct children of the UIRoot-tagged object are counted, so any screen
            // the tutorial opened and left open would show up here.
            Assert.Equal(new[] { "HomeSceneMainMenuView" }, GameObject.FindWithTag("UIRoot").transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void ARestartInsideAStagesStepsResumesAtTheStageStartAndAfterItsVictoryGoesOn()
        {
            string save = StartHome();
            // Stops at 11006 on the win screen without touching it, leaving the run inside the
            // first stage's steps.
            FollowTheGuide("11006");

            // Restarting here shows 11001 again: the stage's steps start over instead of resuming
            // mid-stage.
            StartHome(save);
            Assert.Equal(Step("11001"), GuideText());
            Assert.Equal(new[] { "11001 HomeSceneMainMenuView", "11003 MapView", "11004 LevelInfo", "11005 FightView", "11006 WinView", "11007 MapView" },
                FollowTheGuide("11007"));

            // The steps were followed through 11007, past the stage's victory, so this restart
            // resumes at the step after it, 11008.
            StartHome(save);
            Assert.Equal(Step("11008"), GuideText());
        }

        [Fact]
        public void TodaysSignInGiftGivesItsGold()
        {
            StartHome();
            int gold = Gold;
            Engine.Click("HomeSceneMainMenuView/signin");
            // Click returns true here because the sign button took the click. Today's gift on a
            // new game is 100 gold.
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
            // Once today's gift is taken, the sign button refuses a second click and gold stays as
            // it was.
            Assert.False(Engine.Click("SignView/bg/Button_sign"));
            Assert.Equal(gold, Gold);
        }

        [Fact]
        public void TheLastDaysSignInHidesTheButton()
        {
            GameRun.Start("LoadingScene");
            // Two of the three gifts were claimed, the last one yesterday.
            PlayerPrefs.SetInt("signincount", 2);
            // TimeStamp divided by the seconds in a day gives a day number, and one less marks
            // yesterday. Both prefs are set before the ten frames, so the menu reads them as it
            // builds.
            PlayerPrefs.SetInt("signinday", TimeManager.Instance.TimeStamp / 86400 - 1);
            GameRun.Frames(10);
            int gold = Gold;

            Engine.Click("HomeSceneMainMenuView/signin");
            Engine.Click("SignView/bg/Button_sign");

            // The third gift pays 300. With all three gifts taken, the sign-in button is hidden.
            Assert.Equal(gold + 300, Gold);
            Assert.False(UI("HomeSceneMainMenuView/signin").gameObject.activeSelf);
        }
    }
}
