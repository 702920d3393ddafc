/*
 * Checks the home scene's menu and world objects after a boot: the currency labels, the hero's and
 * tower's gear, the hero carousel, taps on the centre hero and the lab, the escape quit prompt and
 * the settings screen. Taps and drags use fixed screen points, while world objects such as the lab
 * are mapped to screen points through the main camera. Menu resolves controls under the home
 * menu's UIRoot child, and Carousel fetches the scene's PlayerScrollHelper. Carousel positions and
 * indexes are read after a second of frames so the snap has finished.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.GameRun;
using ZendaRa;
using ZendaRa.StrategyGameKit;

namespace Game.Tests
{
    /// <summary>
    /// The home scene as the host builds it, from the boot on. The tutorial, which would cover the
    /// menu on a new game, counts as already started this run.
    /// </summary>
    public class HomeSceneTests
    {
        // Screen points (1334 x 750, camera size 5) of the carousel's centre hero, its right and
        // left neighbours, and the magic lab.
        const float CentreX = 667, RightX = 930, LeftX = 404, HeroY = 300;

        /// <summary>
        /// FindWithTag returns an active object tagged UIRoot, and Transform.Find returns null when
        /// the path is absent.
        /// </summary>
        static Transform Menu(string path) => GameObject.FindWithTag("UIRoot").transform.Find("HomeSceneMainMenuView/" + path);

        /// <summary>
        /// FindObjectOfType returns the first active PlayerScrollHelper, whose position and
        /// CurrentSelectIndex the carousel tests read.
        /// </summary>
        static PlayerScrollHelper Carousel() => Object.FindObjectOfType<PlayerScrollHelper>();

        [Fact]
        public void TheMenuShowsAndFollowsGoldDiamondsAndAdCredits()
        {
            StartHome();
            StrategyGameProfile profile = StrategyGameData.Instance.profile;
            Assert.Empty(Engine.Errors);
            Assert.Equal("HomeSceneMainMenuView", TopView());
            Assert.Equal(profile.Gold.ToString(), Menu("gold/Text").GetComponent<Text>().text);

            // Gold and diamonds are changed directly on the profile. After the ads click, which
            // also adds one ad credit, all three labels are expected to show the profile's values.
            profile.Gold += 25;
            profile.Diamond += 7;
            Engine.Click("HomeSceneMainMenuView/ads");

            Assert.Equal(profile.Gold.ToString(), Menu("gold/Text").GetComponent<Text>().text);
            Assert.Equal(profile.Diamond.ToString(), Menu("diamond/Text").GetComponent<Text>().text);
            Assert.Equal(1, profile.AdsCount);
            Assert.Equal("1", Menu("ads/Text").GetComponent<Text>().text);
        }

        [Fact]
        public void TheHeroWearsTheWeaponAndTheTowerTheEquipment()
        {
            StartHome();

            // The first weapon and equipment, the second ones, then the first ones again
            foreach (int n in new[] { 1, 2, 1 })
            {
                // IDs are "200" or "300" followed by n, e.g. 2002 and 3002 for n = 2. Cycling 1,
                // 2, 1 checks that the change also works going back.
                StrategyGameData.Instance.profile.WeaponId = "200" + n;
                StrategyGameData.Instance.profile.EquipId = "300" + n;
                // Opening and closing settings, plus one frame, is the path after which the hero's
                // skin and the tower's sprite are expected to match the profile.
                Engine.Click("HomeSceneMainMenuView/btn_setting");
                Engine.Click("SettingView/bg/Button_close");
                GameRun.Frames(1);

                // Expected names follow n: skin "weapon" plus n and tower sprite "ta" plus n.
                Assert.Equal("weapon" + n, GameObject.Find("Player(Clone)/Skeleton").GetComponent<SkeletonAnimation>().initialSkinName);
                Assert.Equal("ta" + n, GameObject.Find("bg(Clone)/ground/ta").GetComponent<SpriteRenderer>().sprite.name);
            }
        }

        [Fact]
        public void ASwipeMovesTheCarouselOneToThreeHeroesAndSnaps()
        {
            StartHome();
            // The carousel snaps in steps of 3.5 world units. A 60-point right swipe moves one
            // hero, to x = 3.5 and index 12. A 400-point left swipe then moves from 3.5 to -7,
            // which is three heroes, and lands on index 2.
            Engine.Drag(CentreX, HeroY, CentreX + 60, HeroY);
            Engine.Seconds(1);
            Assert.Equal(3.5f, Carousel().transform.position.x, 3);
            Assert.Equal(12, Carousel().CurrentSelectIndex);

            Engine.Drag(CentreX, HeroY, CentreX - 400, HeroY);
            Engine.Seconds(1);
            Assert.Equal(-7f, Carousel().transform.position.x, 3);
            Assert.Equal(2, Carousel().CurrentSelectIndex);
        }

        [Fact]
        public void ATappedNeighbourScrollsToTheCentre()
        {
            StartHome();
            // A tap on the right neighbour scrolls one hero the other way, to x = -3.5 and index
            // 1.
            Engine.Tap(RightX, HeroY);
            Engine.Seconds(1);
            Assert.Equal(-3.5f, Carousel().transform.position.x, 3);
            Assert.Equal(1, Carousel().CurrentSelectIndex);
        }

        [Fact]
        public void TheCentreHeroOpensUpgradeOrUnlockAndTheLabOpensTheMagicLab()
        {
            StartHome();
            // On a new game, a tap on the centre hero opens the upgrade view for hero 100.
            Engine.Tap(CentreX, HeroY);
            Assert.Equal("UpgradePlayerView", TopView());
            Assert.Equal("100", UpgradePlayerContext.ID);

            // Each part boots again so the carousel starts from its first position.
            StartHome();
            // Scrolling the left neighbour to the centre, then tapping it, opens the unlock view
            // for hero 112.
            Engine.Tap(LeftX, HeroY);
            Engine.Seconds(1);
            Engine.Tap(CentreX, HeroY);
            Assert.Equal("UnlockPlayerView", TopView());
            Assert.Equal("112", UnlockPlayerContext.ID);

            StartHome();
            // The lab's screen point is taken one unit above its world position and mapped through
            // the main camera.
            Vector3 lab = Camera.main.WorldToScreenPoint(GameObject.Find("PlayerScroll(Clone)/MagicLab").transform.position + Vector3.up);
            Engine.Tap(lab.x, lab.y);
            Assert.Equal("MagicLabView", TopView());
        }

        [Fact]
        public void EscapeOpensOneQuitPromptAndCancelClosesIt()
        {
            StartHome();
            // Three escape presses still leave exactly one quit prompt on top.
            Engine.Key(KeyCode.Escape);
            Engine.Key(KeyCode.Escape);
            Engine.Key(KeyCode.Escape);
            Assert.Equal("QuitGameView", TopView());

            Engine.Click("QuitGameView/bg/Button_cancel");
            Assert.Equal("HomeSceneMainMenuView", TopView());
            // Cancel must also clear the prompt's Instance and the menu's isStopRaycast flag.
            Assert.Null(QuitGameView.Instance);
            Assert.False(HomeSceneMainMenuView.Instance.isStopRaycast);

            Engine.Key(KeyCode.Escape);
            Engine.Click("QuitGameView/bg/Button_confirm");
            // Confirm on a fresh prompt quits the application.
            Assert.True(Application.isQuitting);
        }

        [Fact]
        public void TheSettingButtonOpensAndClosesTheSettings()
        {
            StartHome();
            Engine.Click("HomeSceneMainMenuView/btn_setting");
            Assert.Equal("SettingView", TopView());
            // The settings screen is only hidden on close: it stays under UIRoot, just inactive.
            Assert.True(GameObject.FindWithTag("UIRoot").transform.Find("SettingView").gameObject.activeSelf);

            Engine.Click("SettingView/bg/Button_close");
            Assert.Equal("HomeSceneMainMenuView", TopView());
            Assert.False(GameObject.FindWithTag("UIRoot").transform.Find("SettingView").gameObject.activeSelf);
        }
    }
}
