using System;
using System.Linq;
using UnityEngine;
using Xunit;
using ZendaRa;
using ZendaRa.StrategyGameKit;

namespace Game.Tests
{
    public class FightTests
    {
        static CharacterLoader StartFight()
        {
            GameRun.Start("FightScene_Test");
            for (int i = 0; i < 1000 && (CharacterLoader.Instance?.OpponentTeamList == null || CharacterLoader.Instance.OpponentTeamList.Count(c => !c.IsBase) == 0); i++)
                Engine.Frame();
            return CharacterLoader.Instance;
        }

        [Fact]
        public void UnitsFightUntilOneDiesAndLeavesItsTeam()
        {
            var loader = StartFight();
            Character dead = null;
            Singleton<XJEventManager>.Instance.AddListener(XJEventType.CHARACTER_DEAD, (sender, e) => dead ??= (Character)sender);

            for (int i = 0; i < 1500 && dead == null; i++) Engine.Frame();

            Assert.NotNull(dead);
            Assert.False(dead.IsBase);
            Assert.True(dead.Blood <= 0);
            Assert.DoesNotContain(dead, loader.PlayerTeamList);
            Assert.DoesNotContain(dead, loader.OpponentTeamList);
            Assert.Empty(Engine.Errors);
        }

        [Fact]
        public void AFrozenUnitStopsAndWalksOnWhenTheBuffEnds()
        {
            var loader = StartFight();
            GameRun.Frames(50);
            Character enemy = loader.OpponentTeamList.First(c => !c.IsBase);

            Singleton<XJEventManager>.Instance.PostNotification(XJEventType.SKILL_RELEASE, this, new MagicSkillEventArgs("10001", enemy.transform.position));
            for (int i = 0; i < 100 && enemy.State != CharacterState.BUFF_FROZEN; i++) Engine.Frame();
            Assert.Equal(CharacterState.BUFF_FROZEN, enemy.State);
            Vector3 frozenAt = enemy.transform.position;
            GameRun.Frames(50);
            Assert.Equal(CharacterState.BUFF_FROZEN, enemy.State);
            Assert.Equal(frozenAt, enemy.transform.position);

            for (int i = 0; i < 500 && enemy.State == CharacterState.BUFF_FROZEN; i++) Engine.Frame();
            GameRun.Frames(25);
            Assert.NotEqual(CharacterState.BUFF_FROZEN, enemy.State);
            Assert.NotEqual(frozenAt, enemy.transform.position);
        }

        [Fact]
        public void TheOpponentBaseFallingPostsGameWinOnce()
        {
            StartFight();
            int wins = 0;
            Singleton<XJEventManager>.Instance.AddListener(XJEventType.GAME_WIN, (sender, e) => wins++);

            FightSceneManager.Instance.EnemyBase.State = CharacterState.DEAD;
            GameRun.Frames(250);

            Assert.Equal(1, wins);
        }
    }
}
