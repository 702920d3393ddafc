/*
 * Fight tests load FightScene_Test and wait in StartFight until the loader has spawned an opponent
 * that is not a base. They then drive the fight by setting unit states and posting skill, shake
 * and other events through the XJEventManager singleton, and check states, blood, positions and
 * scene objects. Every wait is a frame loop capped by a count, so a condition that never holds
 * shows up in the assertion after the loop. Listeners on CHARACTER_DEAD and GAME_WIN record the
 * sender or count calls.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using ZendaRa;
using ZendaRa.StrategyGameKit;

namespace Game.Tests
{
    public class FightTests
    {
        internal static CharacterLoader StartFight()
        {
            GameRun.Start("FightScene_Test");
            // The null-conditional covers the frames before the loader or its list exist. After
            // 1000 frames the loader is returned as it is, which may still be null.
            for (int i = 0; i < 1000 && (CharacterLoader.Instance?.OpponentTeamList == null || CharacterLoader.Instance.OpponentTeamList.Count(c => !c.IsBase) == 0); i++)
                Engine.Frame();
            return CharacterLoader.Instance;
        }

        [Fact]
        public void UnitsFightUntilOneDiesAndLeavesItsTeam()
        {
            var loader = StartFight();
            Character dead = null;
            // ??= keeps only the first sender, so later deaths in the same frames do not replace
            // it.
            Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHARACTER_DEAD, (sender, e) => dead ??= (Character)sender);

            for (int i = 0; i < 1500 && dead == null; i++) Engine.Frame();

            Assert.NotNull(dead);
            Assert.False(dead.IsBase);
            Assert.True(dead.Blood <= 0);
            Assert.DoesNotContain(dead, loader.PlayerTeamList);
            Assert.DoesNotContain(dead, loader.OpponentTeamList);
            // No error may have been logged over the whole run, not just around the death.
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AFrozenUnitStopsAndWalksOnWhenTheBuffEnds()
        {
            var loader = StartFight();
            GameRun.Frames(50);
            Character enemy = loader.OpponentTeamList.First(c => !c.IsBase);

            // Skill 10001 is released on the enemy's own position; the test relies on it freezing
            // that unit within 100 frames.
            ReleaseSkill("10001", enemy.transform.position);
            for (int i = 0; i < 100 && enemy.State != CharacterState.BUFF_FROZEN; i++) Engine.Frame();
            Assert.Equal(CharacterState.BUFF_FROZEN, enemy.State);
            Vector3 frozenAt = enemy.transform.position;
            GameRun.Frames(50);
            Assert.Equal(CharacterState.BUFF_FROZEN, enemy.State);
            // Assert.Equal on the vectors goes through Equals, which compares exactly, so even a
            // tiny drift while frozen fails.
            Assert.Equal(frozenAt, enemy.transform.position);

            for (int i = 0; i < 500 && enemy.State == CharacterState.BUFF_FROZEN; i++) Engine.Frame();
            // The 25 frames after the freeze ends give the unit time to step off the frozen spot;
            // NotEqual passes on any difference.
            GameRun.Frames(25);
            Assert.NotEqual(CharacterState.BUFF_FROZEN, enemy.State);
            Assert.NotEqual(frozenAt, enemy.transform.position);
        }

        static CharacterLoader StartFightWithTroops()
        {
            var loader = StartFight();
            // The counts include bases and the hero, so four player entries means at least two
            // troops besides them.
            for (int i = 0; i < 3000 && (loader.PlayerTeamList.Count < 4 || loader.OpponentTeamList.Count < 3); i++) Engine.Frame();
            return loader;
        }

        [Fact]
        public void KillAllLeavesOnlyTheBasesAndTheHero()
        {
            var loader = StartFightWithTroops();

            Assert.True(Engine.Click("FightViewTest/btn_kill"));
            GameRun.Frames(30);

            // After the kill button the player list must hold exactly two entries, each a base or
            // the leader, and the opponent list only its base.
            Assert.Equal(new[] { true, true }, loader.PlayerTeamList.Select(c => c.IsBase || c.IsLeaderPlayer));
            Assert.True(Assert.Single(loader.OpponentTeamList).IsBase);
        }

        [Fact]
        public void RestartLeavesOneFight()
        {
            StartFightWithTroops();

            Assert.True(Engine.Click("FightViewTest/btn_restart"));
            GameRun.Frames(50);
            float energy = FightSceneManager.Instance.CurrentEnergy;
            GameRun.Frames(50);

            Transform uiRoot = GameObject.FindWithTag("UIRoot").transform;
            // Single fails on a duplicate, so a restart that rebuilt the view, background, bases
            // or hero without removing the old ones would show here.
            Assert.Single(uiRoot.Cast<Transform>(), t => t.name == "FightViewTest");
            Assert.Single(GameObject.FindWithTag("BGRoot").transform.Cast<Transform>(), t => t.name.StartsWith("MainMissionBG"));
            Assert.Equal(2, Object.FindObjectsOfType<Character>().Count(c => c.IsBase));
            Assert.Single(Object.FindObjectsOfType<Character>(), c => c.IsLeaderPlayer);
            float speed = StrategyGameData.Instance.weaponConfig.weaponDataDictionary[StrategyGameData.Instance.profile.WeaponId].MpRecoverSpeed;
            // The two samples are 50 frames apart, which is one second at the 0.02 s default step,
            // so the gain must be within 10% of MpRecoverSpeed: for a speed of 2, between 1.8 and
            // 2.2.
            Assert.InRange(FightSceneManager.Instance.CurrentEnergy - energy, speed * 0.9f, speed * 1.1f);
        }

        [Fact]
        public void TheOpponentBaseFallingPostsGameWinOnce()
        {
            StartFight();
            int wins = 0;
            Singleton<XJEventManager>.Instance.AddListener(XJEventType.GAME_WIN, (sender, e) => wins++);

            // The base falls by a state change, not by damage; the 250 frames leave room for a
            // repeated post, which would make the count 2.
            FightSceneManager.Instance.EnemyBase.State = CharacterState.DEAD;
            GameRun.Frames(250);

            Assert.Equal(1, wins);
        }

        [Fact]
        public void ACameraShakeDuringAnotherEndsAtTheRestPosition()
        {
            StartFight();
            Vector3 rest = Camera.main.transform.position;

            Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CAMERA_SHAKE, this, new CameraShakeEventArgs("100131"));
            GameRun.Frames(5);
            // After five frames the first shake must already have moved the camera, so the second
            // shake starts while the first is running.
            Assert.NotEqual(rest.y, Camera.main.transform.position.y);
            Singleton<XJEventManager>.Instance.PostNotification(XJEventType.CAMERA_SHAKE, this, new CameraShakeEventArgs("100131"));
            GameRun.Frames(30);

            // Both axes must be back exactly at rest, with a float compared by value, after 30
            // frames; x is not checked.
            Assert.Equal(rest.y, Camera.main.transform.position.y);
            Assert.Equal(rest.z, Camera.main.transform.position.z);
        }

        /// <summary>
        /// The sender is null; only the skill id and world position travel, in MagicSkillEventArgs.
        /// </summary>
        static void ReleaseSkill(string skillId, Vector3 position) =>
            Singleton<XJEventManager>.Instance.PostNotification(XJEventType.SKILL_RELEASE, null, new MagicSkillEventArgs(skillId, position));

        [Fact]
        public void AUnitFrozenWhileStandingUpStaysFrozen()
        {
            var loader = StartFight();
            GameRun.Frames(50);
            Character enemy = loader.OpponentTeamList.First(c => !c.IsBase);

            ReleaseSkill("10012", enemy.transform.position);
            // Skill 10012 is expected to knock the enemy into STAND_UP within 500 frames, so that
            // the freeze lands in the middle of standing up.
            for (int i = 0; i < 500 && enemy.State != CharacterState.STAND_UP; i++) Engine.Frame();
            Assert.Equal(CharacterState.STAND_UP, enemy.State);
            ReleaseSkill("10001", enemy.transform.position);
            for (int i = 0; i < 30 && enemy.State != CharacterState.BUFF_FROZEN; i++) Engine.Frame();
            Assert.Equal(CharacterState.BUFF_FROZEN, enemy.State);

            // The stand-up clip would have ended by now; the freeze lasts longer.
            GameRun.Frames(60);
            Assert.Equal(CharacterState.BUFF_FROZEN, enemy.State);
        }

        [Fact]
        public void AnAreaSkillAlsoHitsAUnitThatStepsInAfterItsFirstHit()
        {
            var loader = StartFight();
            // If the cap is hit with only one unit, first and second are the same character, and
            // the full-blood check on second fails.
            for (int i = 0; i < 1000 && loader.OpponentTeamList.Count(c => !c.IsBase) < 2; i++) Engine.Frame();
            Character first = loader.OpponentTeamList.First(c => !c.IsBase);
            Character second = loader.OpponentTeamList.Last(c => !c.IsBase);
            Vector3 at = first.transform.position;

            ReleaseSkill("10000", at);
            for (int i = 0; i < 30 && first.Blood == first.MaxBlood; i++) Engine.Frame();
            Assert.True(first.Blood < first.MaxBlood);
            // Second must still be untouched, which shows it stood outside the area when the skill
            // first hit.
            Assert.Equal(second.MaxBlood, second.Blood);

            second.transform.position = at;
            GameRun.Frames(3);
            // Second is moved onto the spot, and it must lose blood within 3 frames, so the area
            // keeps hitting after its first hit.
            Assert.True(second.Blood < second.MaxBlood);
        }

        [Fact]
        public void APiercingBoltOutlivesItsShooterOnlyUntilItsRangeIsFlown()
        {
            var loader = StartFight();
            Character mortar = loader.GenerateOneUnit(StrategyGameData.Instance.characterDataConfig.characterDataDictionary["106"], TeamType.Player);
            Projectile_DamagePass bolt = null;
            // The first Projectile_DamagePass found is taken as the mortar's bolt; the search does
            // not check who fired it.
            for (int i = 0; i < 3000 && bolt == null; i++)
            {
                Engine.Frame();
                bolt = Object.FindObjectsOfType<Projectile_DamagePass>().FirstOrDefault();
            }
            Assert.NotNull(bolt);

            mortar.State = CharacterState.DEAD;
            GameRun.Frames(100);
            // Within 100 frames of the shooter's death the bolt must be inactive; the check reads
            // activeSelf, so a bolt that is deactivated rather than destroyed passes.
            Assert.False(bolt.gameObject.activeSelf);
        }
    }
}
