/*
 * These tests drive the game through the GameRun and Engine helpers. Each test starts the home
 * scene, taps screen points or clicks view paths, then checks the profile's currencies and ids,
 * the shared config data and the initial skins of the Spine skeletons. Tests that keep a named
 * save folder start home or the fight scene again from it, to prove a purchase outlived the
 * session. FireballDamage measures one fireball cast in the fight scene, so a fresh save and a
 * levelled save can be compared.
 */
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;
using static Game.Tests.GameRun;
using ZendaRa;
using ZendaRa.StrategyGameKit;

namespace Game.Tests
{
    /// <summary>
    /// Paying gold, diamonds or ad credits for heroes, weapons and spells on the home screen, and
    /// what the fight makes of it. The tutorial counts as already started this run.
    /// </summary>
    public class UpgradeTests
    {
        // Screen points (1334 x 750) of the carousel's centre hero, its right neighbour, the hero
        // beside the menu and the magic lab.
        const float CentreX = 667, RightX = 930, HeroY = 300, PlayerX = 877, PlayerY = 520, LabX = 367, LabY = 540;

        /// <summary>
        /// Returns the shared config entry itself. Tests read Level and Unlock from it, and one
        /// writes Level straight into it.
        /// </summary>
        static CharacterData Hero(string id) => StrategyGameData.Instance.characterDataConfig.characterDataDictionary[id];

        /// <summary>
        /// Single throws when no carousel item, or more than one, carries the id, so either case
        /// fails the test rather than picking an item.
        /// </summary>
        static string CarouselSkin(string id) => GameObject.Find("PlayerScroll(Clone)").GetComponentsInChildren<CharacterSelectItem>()
            .Single(item => item.CharacterId == id).GetComponentInChildren<SkeletonAnimation>().initialSkinName;

        /// <summary>
        /// Skin of the hero model standing beside the menu, used to see which weapon it shows.
        /// </summary>
        static string HeroSkin() => GameObject.Find("Player(Clone)/Skeleton").GetComponent<SkeletonAnimation>().initialSkinName;

        // Fireball cast on the first enemy, given blood enough to outlive it
        static int FireballDamage(string saveFolder)
        {
            GameRun.Start("FightScene_Test", saveFolder);
            Character enemy = null;
            // Polls up to 1000 frames, one Engine.Frame per pass, until the loader exists and has
            // a non-base opponent. The null-conditional operators let the loop run before
            // CharacterLoader is created.
            for (int i = 0; i < 1000 && enemy == null; i++, Engine.Frame())
                enemy = CharacterLoader.Instance?.OpponentTeamList?.FirstOrDefault(c => !c.IsBase);
            // Raising both values to 1000 keeps the enemy alive, so the whole hit shows up as lost
            // blood.
            enemy.MaxBlood = enemy.Blood = 1000;
            float blood = enemy.Blood;
            // Casts skill "10000", the same id as the magic lab entry, at the enemy's own
            // position.
            Singleton<XJEventManager>.Instance.PostNotification(XJEventType.SKILL_RELEASE, enemy, new MagicSkillEventArgs("10000", enemy.transform.position));
            // Waits up to 100 frames for the first change in blood. If nothing lands in that time,
            // the result is 0.
            for (int i = 0; i < 100 && enemy.Blood == blood; i++) Engine.Frame();
            // For example, blood falling from 1000 to 910 returns 90.
            return Mathf.RoundToInt(blood - enemy.Blood);
        }

        [Fact]
        public void GoldRaisesTheCentreHerosLevelForGoodAndItsModelChangesSkin()
        {
            string save = GameRun.NewSaveFolder();
            StrategyGameProfile profile = StartHome(save);
            // Expected gold after paying the cost in grow row "100002", the row this test charges
            // for hero 100's next level.
            int gold = profile.Gold - StrategyGameData.Instance.characterGrowDataConfig.characterGrowDataDictionary["100002"].goldNeed;
            Engine.Tap(CentreX, HeroY);
            Assert.Equal("UpgradePlayerView", TopView());
            Assert.Equal("1", CarouselSkin("100"));

            Engine.Click("UpgradePlayerView/bg/ButtonCoin");
            // One frame lets the carousel model take its new skin before the skin is read.
            GameRun.Frames(1);
            Assert.Equal(gold, profile.Gold);
            Assert.Equal(1, Hero("100").Level);
            Assert.Equal("2", CarouselSkin("100"));

            // Starting again from the same save checks that gold, level and skin were all stored.
            profile = StartHome(save);
            Assert.Equal(gold, profile.Gold);
            Assert.Equal(1, Hero("100").Level);
            Assert.Equal("2", CarouselSkin("100"));
        }

        [Fact]
        public void TooLittleGoldShowsTheTipAndChangesNothing()
        {
            StrategyGameProfile profile = StartHome(null);
            int gold = profile.Gold;
            // Tapping the right neighbour and waiting a second brings hero 110 to the centre;
            // tapping the centre then opens its upgrade view.
            Engine.Tap(RightX, HeroY);
            Engine.Seconds(1);
            Engine.Tap(CentreX, HeroY);
            Assert.Equal("110", UpgradePlayerContext.ID);
            // This is the precondition: the starting gold is below 110's cost, so the purchase
            // must be refused.
            Assert.True(gold < StrategyGameData.Instance.characterGrowDataConfig.characterGrowDataDictionary["110002"].goldNeed);

            Engine.Click("UpgradePlayerView/bg/ButtonCoin");
            Assert.Equal("CommonTipView", TopView());
            Assert.Equal("14", CommonTipContext.Instance.textKey);
            Assert.Equal(gold, profile.Gold);
            Assert.Equal(0, Hero("110").Level);
        }

        [Fact]
        public void DiamondsUnlockALockedHeroAndLightTheLineupRedPoint()
        {
            string save = GameRun.NewSaveFolder();
            StrategyGameProfile profile = StartHome(save);
            int diamond = profile.Diamond - Hero("103").diamondNeed;
            // Four taps on the right neighbour, each given a second to settle, bring hero 103 to
            // the centre. Because it is locked, the unlock view opens instead of the upgrade view.
            for (int i = 0; i < 4; i++)
            {
                Engine.Tap(RightX, HeroY);
                Engine.Seconds(1);
            }
            Engine.Tap(CentreX, HeroY);
            Assert.Equal("UnlockPlayerView", TopView());
            Assert.Equal("103", UnlockPlayerContext.ID);

            Engine.Click("UnlockPlayerView/bg/ButtonDiamond");
            Assert.Equal("HomeSceneMainMenuView", TopView());
            Assert.Equal(diamond, profile.Diamond);
            Assert.True(GameObject.FindWithTag("UIRoot").transform.Find("HomeSceneMainMenuView/embattle/redpoint").gameObject.activeSelf);

            // Starting again reloads from the save, so Unlock reflects the stored state.
            StartHome(save);
            Assert.True(Hero("103").Unlock);
        }

        [Fact]
        public void AnotherWeaponReskinsTheHeroAndSetsItsAttackInTheFight()
        {
            string save = GameRun.NewSaveFolder();
            StrategyGameProfile profile = StartHome(save);
            int gold = profile.Gold - StrategyGameData.Instance.weaponConfig.weaponDataDictionary["2002"].goldNeed;
            Engine.Tap(PlayerX, PlayerY);
            Assert.Equal("PlayerInformationView", TopView());

            // Buying weapon 2002 both charges for it and equips it at once.
            Engine.Click("PlayerInformationView/bg/weapon/ButtonCoin");
            Assert.Equal(gold, profile.Gold);
            Assert.Equal("2002", profile.WeaponId);
            Engine.Click("PlayerInformationView/bg/Button_close");
            GameRun.Frames(1);
            Assert.Equal("weapon2", HeroSkin());

            Engine.Tap(PlayerX, PlayerY);
            // Picking the already owned 2001 from the list switches back without touching gold.
            Engine.Click("PlayerInformationView/bg/weapon/list/2001");
            Engine.Click("PlayerInformationView/bg/Button_close");
            GameRun.Frames(1);
            Assert.Equal("weapon1", HeroSkin());

            Engine.Tap(PlayerX, PlayerY);
            Engine.Click("PlayerInformationView/bg/weapon/list/2002");
            // The fight scene loads from the same save. The loop gives it up to 100 frames to
            // create MainPlayer.
            GameRun.Start("FightScene_Test", save);
            for (int i = 0; i < 100 && FightSceneManager.Instance?.MainPlayer == null; i++) Engine.Frame();
            Assert.Equal(45, FightSceneManager.Instance.MainPlayer.AttackValue);
            Assert.Contains("skin=weapon2", Engine.World());
        }

        [Fact]
        public void TheTowerShowsTheUpgradedEquipment()
        {
            StrategyGameProfile profile = StartHome(null);
            // Gold is set to exactly the price, so a balance of 0 afterwards shows the full price
            // was charged and nothing more.
            profile.Gold = StrategyGameData.Instance.equipConfig.equipDataDictionary["3002"].goldNeed;
            Engine.Tap(PlayerX, PlayerY);
            Engine.Click("PlayerInformationView/bg/equip/ButtonCoin");
            Assert.Equal(0, profile.Gold);
            Assert.Equal("3002", profile.EquipId);

            Engine.Click("PlayerInformationView/bg/Button_close");
            Assert.Equal("ta2", GameObject.Find("bg(Clone)/ground/ta").GetComponent<SpriteRenderer>().sprite.name);
        }

        [Fact]
        public void ALevelledSpellHitsHarderInTheFight()
        {
            // The baseline comes from its own fresh save, so it cannot be affected by the levelled
            // spell.
            int damage = FireballDamage(GameRun.NewSaveFolder());
            string save = GameRun.NewSaveFolder();
            StrategyGameProfile profile = StartHome(save);
            int gold = profile.Gold - StrategyGameData.Instance.skillLevelConfig.SkillLevelDataDictionary["1000002"].goldNeed;
            Engine.Tap(LabX, LabY);
            Assert.Equal("MagicLabView", TopView());

            Engine.Click("MagicLabView/bg/list/10000/ButtonCoin");
            Assert.Equal(gold, profile.Gold);
            Assert.Equal(1, StrategyGameData.Instance.attackDataConfig.attackDataDictionary["10000"].Level);
            // Fireball's damage rate is 3 at level 1 and its level 2 row's is 4.5.
            Assert.Equal(damage * 3 / 2, FireballDamage(save));
        }

        [Fact]
        public void AFullLevelHeroCannotBePaidFor()
        {
            StrategyGameProfile profile = StartHome(null);
            // Forcing level 1 makes hero 100 full level. The test then expects Click to report
            // that the coin button could not be pressed, and the view stays open.
            Hero("100").Level = 1;
            int gold = profile.Gold;
            Engine.Tap(CentreX, HeroY);

            Assert.False(Engine.Click("UpgradePlayerView/bg/ButtonCoin"));
            Assert.Equal(gold, profile.Gold);
            Assert.Equal(1, Hero("100").Level);
            Assert.Equal("UpgradePlayerView", TopView());
        }
    }
}
