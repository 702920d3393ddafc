/*
 * Plays stage 1001 from the home menu through the map, stage info and fight. It checks HUD
 * contents, energy, spell casting, camera panning, the win and defeat screens, and pause. Most
 * tests reach the fight through StartStage1001, then advance time by frames or seconds. Spell
 * casts are counted by a listener on SKILL_RELEASE that is added after the fight starts. The end
 * and pause screens stop time with Time.timeScale 0, and leaving them must set it back to 1.
 */
using System.IO;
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
    /// The main mission from the home menu on: the map, the stage info, the fight with its HUD and
    /// spells, pause, and the win and defeat screens. The tutorial counts as already started.
    /// </summary>
    public class MissionTests
    {
        /// <summary>
        /// The HUD's spell button, built from the lineup's spell. Its cost label reads 20 on a new
        /// game.
        /// </summary>
        const string Spell = "FightView/box_skill/box/combat_skill(Clone)";

        /// <summary>
        /// Expects the home menu on top. The five frames let the fight scene load and its HUD
        /// build.
        /// </summary>
        static void StartStage1001()
        {
            Engine.Click("HomeSceneMainMenuView/play");
            Engine.Click("MapView/1001");
            Engine.Click("LevelInfo/bg/Button");
            GameRun.Frames(5);
        }

        static StrategyGameProfile Profile => StrategyGameData.Instance.profile;

        static float Energy => FightSceneManager.Instance.CurrentEnergy;

        [Fact]
        public void TheMapsFirstStageStartsAFightWithTheLineupOnTheHudAndEnergyFillsToItsCap()
        {
            StartHome();
            Engine.Click("HomeSceneMainMenuView/play");
            Assert.Equal("MapView", TopView());
            Assert.True(UI("MapView/1001").GetComponent<Button>().interactable);
            Assert.False(UI("MapView/1002").GetComponent<Button>().interactable);

            Engine.Click("MapView/1001");
            Assert.Equal("LevelInfo", TopView());
            // Stage 1001's info shows a reward of 100, the same gold a win pays.
            Assert.Equal("100", TextAt("LevelInfo/bg/txt_coin/txt_coin"));

            Engine.Click("LevelInfo/bg/Button");
            GameRun.Frames(5);
            Assert.Equal("FightScene", Engine.ActiveScene);
            Assert.Equal("FightView", TopView());
            Assert.Equal("player_100", UI("FightView/box_combat/combat_player(Clone)/icon").GetComponent<Image>().sprite.name);
            Assert.Equal("skill_10000", UI(Spell + "/icon").GetComponent<Image>().sprite.name);
            Assert.Equal("20", TextAt(Spell + "/Image/Text"));

            // After 25 seconds, energy has filled to its cap of 100 and is shown as "100/100".
            Engine.Seconds(25);
            Assert.Equal(100, Energy);
            Assert.Equal("100/100", TextAt("FightView/box_skill/magicdown/Text"));
        }

        [Fact]
        public void ASpellDraggedOntoEnemiesWithEnoughEnergyHitsThemAndCostsItsEnergy()
        {
            StartHome();
            StartStage1001();
            // Eight seconds build enough energy for the spell's cost of 20.
            Engine.Seconds(8);
            int releases = 0;
            Singleton<XJEventManager>.Instance.AddListener(XJEventType.SKILL_RELEASE, (sender, e) => releases++);
            // The hindmost enemy, not yet fighting the troops.
            Character enemy = CharacterLoader.Instance.OpponentTeamList.Where(c => !c.IsBase).OrderBy(c => c.transform.position.x).Last();
            float blood = enemy.Blood, energy = Energy;

            // Releases the dragged spell at the enemy's screen x, at height 300.
            Engine.Drag(Spell, Camera.main.WorldToScreenPoint(enemy.transform.position).x, 300);
            GameRun.Frames(20);

            Assert.Equal(1, releases);
            Assert.True(enemy.Blood < blood);
            // The range allows for energy regained during the 20 frames: a cost of 20 leaves
            // between 20 and 16 below the start.
            Assert.InRange(Energy, energy - 20, energy - 16);
            // isSkillRelease is false right after the cast and true again within three seconds.
            Assert.False(SceneController.Instance.isSkillRelease);
            Engine.Seconds(3);
            Assert.True(SceneController.Instance.isSkillRelease);
        }

        [Fact]
        public void ASpellDraggedWithTooLittleEnergyIsNotCast()
        {
            StartHome();
            StartStage1001();
            int releases = 0;
            Singleton<XJEventManager>.Instance.AddListener(XJEventType.SKILL_RELEASE, (sender, e) => releases++);

            // At the fight's start energy is under the cost, so the drop casts nothing and energy
            // stays between 1 and 20.
            Engine.Drag(Spell, 772, 300);
            GameRun.Frames(20);

            Assert.Equal(0, releases);
            Assert.InRange(Energy, 1, 20);
            Assert.True(SceneController.Instance.isSkillRelease);
        }

        [Fact]
        public void AFingerOnTheFieldPansTheCamera()
        {
            StartHome();
            StartStage1001();
            float x = Camera.main.transform.position.x;

            // A 300-point drag to the left is expected to move the camera more than 5 world units
            // to the right within two seconds.
            Engine.Drag(900, 400, 600, 400);
            Engine.Seconds(2);

            Assert.True(Camera.main.transform.position.x > x + 5);
        }

        [Fact]
        public void WinningPaysTheStageGoldOpensTheNextStageAndTheAdPaysItAgain()
        {
            StartHome();
            int gold = Profile.Gold;
            StartStage1001();
            // Up to 5000 frames with no input are run until the win screen shows, so the troops
            // win unaided.
            for (int i = 0; i < 5000 && UI("WinView") == null; i++) Engine.Frame();

            Assert.Equal("WinView", TopView());
            // Winning adds the stage's 100 gold, moves progress to 1002 and stops time.
            Assert.Equal(gold + 100, Profile.Gold);
            Assert.Equal("1002", Profile.MainMissionProgress);
            Assert.Equal(0, Time.timeScale);

            // The ad pays the stage gold once more, and a second click is refused.
            Engine.Click("WinView/WinViewBG/ButtonWatchADs");
            Assert.Equal(gold + 200, Profile.Gold);
            Assert.False(Engine.Click("WinView/WinViewBG/ButtonWatchADs"));

            // Routing Engine.Output to a StringWriter lets the ad call's log line be checked.
            var log = new StringWriter();
            Engine.Output = log;
            Engine.Click("WinView/WinViewBG/ButtonQuit");
            GameRun.Frames(5);
            // Quitting shows a video ad and returns to the home scene on the map, with 1002 open
            // and time running again.
            Assert.Contains("Ads: show video", log.ToString());
            Assert.Equal("HomeScene", Engine.ActiveScene);
            Assert.Equal("MapView", TopView());
            Assert.True(UI("MapView/1002").GetComponent<Button>().interactable);
            Assert.Equal(1, Time.timeScale);
        }

        [Theory]
        [InlineData("FailViewBG/ButtonUpgrade", false, "HomeScene", EnterHomeSceneMode.HomeView_Character, null)]
        [InlineData("FailViewBG/ButtonSwitchPlayer", true, "HomeScene", EnterHomeSceneMode.HomeView, "HomeSceneMainMenuView")]
        [InlineData("ButtonRefight", false, "FightScene", EnterHomeSceneMode.LodingEnter, "FightView")]
        [InlineData("ButtonQuit", true, "HomeScene", EnterHomeSceneMode.HomeView_Map, "MapView")]
        public void LosingShowsTheDefeatScreenWhoseButtonsGoWhereTheySay(string button, bool heroFalls, string scene, EnterHomeSceneMode mode, string view)
        {
            StartHome();
            StartStage1001();
            // heroFalls picks whether the hero or the base dies. A null view skips the TopView
            // check.
            Character fallen = heroFalls ? FightSceneManager.Instance.Player : FightSceneManager.Instance.PlayerBase;
            // Setting DEAD directly ends the fight without combat; up to 500 frames are given for
            // the defeat screen.
            fallen.State = CharacterState.DEAD;
            for (int i = 0; i < 500 && UI("FailView") == null; i++) Engine.Frame();
            Assert.Equal("FailView", TopView());
            // The defeat screen stops time, and each button must restore it while loading the
            // expected scene and entry mode.
            Assert.Equal(0, Time.timeScale);

            Engine.Click("FailView/" + button);
            GameRun.Frames(5);

            Assert.Equal(scene, Engine.ActiveScene);
            Assert.Equal(mode, HomeSceneManager.enterHomeSceneMode);
            if (view != null) Assert.Equal(view, TopView());
            Assert.Equal(1, Time.timeScale);
        }

        [Fact]
        public void PauseHoldsTheFightResumeGoesOnAndQuitGoesToTheMap()
        {
            StartHome();
            // The developer key that marks the guide steps done; the pause button shows from the
            // third chapter's step on.
            Engine.Key(KeyCode.Space);
            StartStage1001();
            Engine.Seconds(3);
            Character enemy = CharacterLoader.Instance.OpponentTeamList.First(c => !c.IsBase);

            Assert.True(Engine.Click("FightView/Button_stop"));
            Assert.Equal("PauseView", TopView());
            Vector3 at = enemy.transform.position;
            float energy = Energy;
            // While paused, 50 frames leave the enemy's position and the energy exactly as they
            // were.
            GameRun.Frames(50);
            Assert.Equal(at, enemy.transform.position);
            Assert.Equal(energy, Energy);

            Engine.Click("PauseView/bg/btn_resume");
            Assert.Equal("FightView", TopView());
            // After resume, the same 50 frames move the enemy and add energy.
            GameRun.Frames(50);
            Assert.NotEqual(at, enemy.transform.position);
            Assert.True(Energy > energy);

            Engine.Click("FightView/Button_stop");
            // Quit from pause goes to the map and restores timeScale to 1.
            Engine.Click("PauseView/bg/btn_quit");
            GameRun.Frames(5);
            Assert.Equal("MapView", TopView());
            Assert.Equal(1, Time.timeScale);
        }
    }
}
