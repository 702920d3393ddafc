/*
 * Endless-mode tests all begin with StartEndless, which runs from the home scene through two
 * button clicks into the fight with a fixed random seed, so rounds, carriers and loot repeat from
 * run to run. The helpers poll frame by frame with caps that act as timeouts: WaitFor looks for a
 * living enemy that matches, and Fall kills one side and waits for the stats screen. Several tests
 * clear the field by marking every enemy dead each frame until a condition holds. Engine.Output is
 * swapped for a StringWriter to capture log lines, and PlayerPrefs holds the high score that the
 * stats screen reads and writes.
 */
using System.Collections.Generic;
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
    /// The endless mode from the map's endless button on: the rounds of enemies, the loot that
    /// carriers drop into the HUD counters, the stats screen with the high score, and the way home.
    /// </summary>
    public class EndlessTests
    {
        /// <summary>
        /// Path prefix of the stats screen's widgets, joined to names such as btn_makesure in the
        /// TextAt and Click calls.
        /// </summary>
        const string Stats = "StatsView/bg/";

        static void StartEndless()
        {
            StartHome();
            // The same rolls every time: loot, lanes and landing points.
            Random.InitState(2);
            Engine.Click("HomeSceneMainMenuView/play");
            Engine.Click("MapView/endless");
            GameRun.Frames(5);
        }

        static StrategyGameProfile Profile => StrategyGameData.Instance.profile;

        /// <summary>
        /// A lazy query re-run on each enumeration; the kill loops take a ToList copy first so that
        /// marking units dead does not change the sequence being walked.
        /// </summary>
        static IEnumerable<Character> Enemies => CharacterLoader.Instance.OpponentTeamList.Where(c => !c.IsBase && !c.IsDead);

        /// <summary>
        /// Checks before each frame, so an enemy already present is returned at once; after 3000
        /// frames with no match it gives null, and the callers then fail with a null reference.
        /// </summary>
        static Character WaitFor(System.Func<Character, bool> match)
        {
            for (int i = 0; i < 3000; i++)
            {
                Character found = Enemies.FirstOrDefault(match);
                if (found != null) return found;
                Engine.Frame();
            }
            return null;
        }

        /// <summary>
        /// The state is set directly rather than through damage. The helper then runs frames until
        /// a StatsView exists or 500 frames pass; it asserts nothing, so callers check the top view
        /// themselves.
        /// </summary>
        static void Fall(Character fallen)
        {
            fallen.State = CharacterState.DEAD;
            for (int i = 0; i < 500 && UI("StatsView") == null; i++) Engine.Frame();
        }

        [Fact]
        public void TheMapsEndlessButtonStartsAFightWithTheEndlessHud()
        {
            StartEndless();

            Assert.Equal("FightScene", Engine.ActiveScene);
            Assert.Equal("FightView", TopView());
            Assert.NotNull(GameObject.Find("BGRoot/EndlessBG(Clone)"));
            Assert.NotNull(FightSceneManager.Instance.Player);
            Assert.True(UI("FightView/endless").gameObject.activeInHierarchy);
            Assert.False(UI("FightView/normal").gameObject.activeSelf);
            Assert.Equal("0", TextAt("FightView/endless/box_gold/Text"));
            Assert.Equal("0", TextAt("FightView/endless/box_diamond/Text"));
            Assert.Equal("Kills:   0", TextAt("FightView/endless/killEnemyCount"));

            // The energy label follows the refill.
            GameRun.Frames(100);
            // The label must equal CurrentEnergy cut to a whole number, so 3.7 shows as "3"; the
            // first check makes sure at least one whole unit refilled during the 100 frames.
            Assert.True(FightSceneManager.Instance.CurrentEnergy >= 1);
            Assert.Equal(((int)FightSceneManager.Instance.CurrentEnergy).ToString(), TextAt("FightView/endless/box_energy/Text"));
        }

        [Fact]
        public void EnemiesComeInRoundsWhoseNpcIdsAreShiftedByTheRound()
        {
            StartEndless();
            var firstSeenInRound = new Dictionary<string, int>();
            // Errors logged before the rounds are counted, so the last check fails only on errors
            // logged during them.
            int errors = Engine.Errors.Count;

            // TryAdd keeps the round in which each NPC id was first seen alive. The loop stops
            // once 90003 appears or after 6000 frames; an id that never showed makes its lookup
            // below throw KeyNotFoundException. The expected pattern steps the last digit by one
            // per round: 10001 and 90001 in round 0, 10002 and 90002 in round 1, 90003 in round 2.
            for (int i = 0; i < 6000 && !firstSeenInRound.ContainsKey("90003"); i++)
            {
                Engine.Frame();
                foreach (Character c in Enemies) firstSeenInRound.TryAdd(c.NPCData.Id, CharacterLoader.Instance.Endless_Round);
            }

            Assert.Equal(0, firstSeenInRound["10001"]);
            Assert.Equal(0, firstSeenInRound["90001"]);
            Assert.Equal(1, firstSeenInRound["10002"]);
            Assert.Equal(1, firstSeenInRound["90002"]);
            Assert.Equal(2, firstSeenInRound["90003"]);
            Assert.Equal(errors, Engine.Errors.Count);
        }

        [Fact]
        public void ACarrierShowsTheMarkerOfItsLoot()
        {
            StartEndless();
            Character carrier = WaitFor(c => c.DropItem != null);
            Character plain = WaitFor(c => c.DropItem == null);

            // A DIAMOND carrier must show the zuanshi(Clone) marker, and every other cash type the
            // Gold(Clone) marker.
            string marker = carrier.DropItem.cashType == GameCashType.DIAMOND ? "zuanshi(Clone)" : "Gold(Clone)";
            Transform point = carrier.transform.FindDeepChild("DiamondPoint");
            Assert.True(point.Find(marker).gameObject.activeInHierarchy);
            // Apart from the matching marker, no child of the carrier's DiamondPoint may be
            // active, and a plain enemy's DiamondPoint may have no active child at all.
            Assert.DoesNotContain(point.Cast<Transform>(), t => t.gameObject.activeSelf && t.name != marker);
            Assert.DoesNotContain(plain.transform.FindDeepChild("DiamondPoint").Cast<Transform>(), t => t.gameObject.activeSelf);
        }

        [Theory]
        [InlineData(GameCashType.GOLD)]
        [InlineData(GameCashType.DIAMOND)]
        public void KillingACarrierFliesItsLootToTheHudCounterWhichCreditsTheRunAndTheWallet(GameCashType cash)
        {
            StartEndless();
            // The enemies before it fall where they spawn, so no other kill comes in between.
            Character carrier = null;
            // The condition is tested before the body, so once a carrier of the wanted type is
            // alive the loop ends without killing it. If 15000 frames pass without one, carrier
            // stays null and the next line throws.
            for (int i = 0; i < 15000 && (carrier = Enemies.FirstOrDefault(c => c.DropItem?.cashType == cash)) == null; i++)
            {
                foreach (Character c in Enemies.ToList()) c.State = CharacterState.DEAD;
                Engine.Frame();
            }
            DropItem loot = carrier.DropItem;
            bool diamond = cash == GameCashType.DIAMOND;
            string counter = diamond ? "FightView/endless/box_diamond" : "FightView/endless/box_gold";
            // The wallet, run total and kill count are read before the kill, so the assertions
            // measure this one drop alone.
            int wallet = diamond ? Profile.Diamond : Profile.Gold;
            int total = diamond ? DropPackManager.Instance.TotalDiamond : DropPackManager.Instance.TotalGold;
            int kills = FightSceneManager.Instance.EndlessTotalKills;

            carrier.State = CharacterState.DEAD;
            float closest = float.MaxValue;
            // Over 300 frames this keeps the smallest screen distance between any active GoldItem
            // and the counter, re-reading the counter's screen point each frame. GoldItem is
            // searched for with both cash types.
            for (int i = 0; i < 300; i++)
            {
                Engine.Frame();
                Vector3 target = Camera.main.WorldToScreenPoint(UI(counter).position);
                foreach (GoldItem item in Object.FindObjectsOfType<GoldItem>().Where(g => g.gameObject.activeInHierarchy))
                    closest = Mathf.Min(closest, Vector2.Distance(Camera.main.WorldToScreenPoint(item.transform.position), target));
            }

            // Under 10 pixels counts as the pickup reaching the counter. The run total, wallet and
            // label must each rise by exactly loot.currency: with a total of 40 and a currency of
            // 5 the label must read "45". The kill label must rise by one.
            Assert.True(closest < 10, "closest pickup " + closest + " px from the counter");
            Assert.Equal(total + loot.currency, diamond ? DropPackManager.Instance.TotalDiamond : DropPackManager.Instance.TotalGold);
            Assert.Equal(wallet + loot.currency, diamond ? Profile.Diamond : Profile.Gold);
            Assert.Equal((total + loot.currency).ToString(), TextAt(counter + "/Text"));
            Assert.Equal("Kills:   " + (kills + 1), TextAt("FightView/endless/killEnemyCount"));
        }

        [Theory]
        [InlineData(true, 0)]
        [InlineData(false, 99)]
        public void WhenTheHeroOrBaseFallsTheStatsShowTheRunAndOnlyABetterScoreIsKeptAndSubmitted(bool heroFalls, int best)
        {
            StartEndless();
            // The stored best is set before the run ends; case (true, 0) makes any positive score
            // a record, while (false, 99) keeps 99 unless the run beats it.
            PlayerPrefs.SetInt("HighScore", best);
            // Enemies are killed every frame until some gold or diamond has been collected, so the
            // stats screen has non-zero kills and loot to show, as checked below.
            for (int i = 0; i < 3000 && DropPackManager.Instance.TotalGold + DropPackManager.Instance.TotalDiamond == 0; i++)
            {
                foreach (Character c in Enemies.ToList()) c.State = CharacterState.DEAD;
                Engine.Frame();
            }
            var log = new StringWriter();
            // Capture starts only now, so a post_score line must come from the fall and the stats
            // screen, not from earlier play.
            Engine.Output = log;

            Fall(heroFalls ? FightSceneManager.Instance.Player : FightSceneManager.Instance.PlayerBase);

            int score = FightSceneManager.Instance.EndlessTotalKills;
            Assert.Equal("StatsView", TopView());
            Assert.Equal(0, Time.timeScale);
            Assert.True(score > 0 && DropPackManager.Instance.TotalGold + DropPackManager.Instance.TotalDiamond > 0);
            Assert.Equal(score.ToString(), TextAt(Stats + "txt_scoretitle/txt_score"));
            Assert.Equal("Enemies defeated", TextAt(Stats + "txt_scoretitle/txt_haha"));
            Assert.Equal(DropPackManager.Instance.TotalGold.ToString(), TextAt(Stats + "img_reward/img_coin/Text"));
            Assert.Equal(DropPackManager.Instance.TotalDiamond.ToString(), TextAt(Stats + "img_reward/img_diamond/Text"));
            // A record means strictly more kills than the stored best. Then both the stored value
            // and the logged post_score line must carry the new score; otherwise the best stays
            // and nothing is posted. For example, 12 kills against a best of 0 stores 12, and
            // against 99 keeps 99.
            bool record = score > best;
            Assert.Equal(record ? score : best, PlayerPrefs.GetInt("HighScore"));
            Assert.Equal(record, log.ToString().Contains("post_score score=" + score));
        }

        [Fact]
        public void ConfirmingTheStatsReportsThemAndGoesHome()
        {
            StartEndless();
            Fall(FightSceneManager.Instance.Player);
            var log = new StringWriter();
            // The log is captured after the stats screen came up, so statistics_high_score must be
            // written by the confirm click or the frames after it.
            Engine.Output = log;

            Assert.True(Engine.Click(Stats + "btn_makesure"));
            GameRun.Frames(5);

            Assert.Equal("HomeScene", Engine.ActiveScene);
            Assert.Equal("HomeSceneMainMenuView", TopView());
            // The stats screen had set timeScale to 0, so going home must put it back to 1.
            Assert.Equal(1, Time.timeScale);
            Assert.Contains("statistics_high_score", log.ToString());
        }
    }
}
