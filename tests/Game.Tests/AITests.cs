using System;
using System.Linq;
using UnityEngine;
using Xunit;
using ZendaRa.StrategyGameKit;

namespace Game.Tests
{
    public class AITests
    {
        /// <summary>
        /// A player unit of a copy of the character's data, at x on the ground, next to the
        /// enemy base when x is 19.5.
        /// </summary>
        static Character Spawn(string id, float x, Action<CharacterData> change = null)
        {
            CharacterData data = StrategyGameData.Instance.characterDataConfig.characterDataDictionary[id].Clone();
            change?.Invoke(data);
            return CharacterLoader.Instance.GenerateOneUnit(data, TeamType.Player, new BornConfig(new Vector3(x, -2.5f, 0)));
        }

        static bool Prepared(Character unit) => unit.GetComponent<AI>() switch
        {
            AI_Mx100 ai => ai.PrepareAttack,
            AI_Mx104 ai => ai.PrepareAttack,
            AI_Mx107 ai => ai.PrepareAttack,
            AI_Mx111 ai => ai.PrepareAttack,
            _ => false
        };

        /// <summary>
        /// A passive attack ("1102") leaves its slot without an Attack; the unit meets enemies in
        /// that slot's range on a new body and on the pooled body of another character of its
        /// prefab, whose attacks are all active (only one character uses AI_Mx111's prefab).
        /// </summary>
        [Theory]
        [InlineData("100", "101", 1)]
        [InlineData("100", "101", 2)]
        [InlineData("104", "105", 1)]
        [InlineData("104", "105", 2)]
        [InlineData("107", "108", 1)]
        [InlineData("107", "108", 2)]
        [InlineData("112", null, 1)]
        [InlineData("112", null, 2)]
        public void AUnitWithAPassiveAttackMeetsEnemiesWithoutThrowing(string id, string sharesPrefabWith, int passiveSlot)
        {
            FightTests.StartFight();
            Action<CharacterData> passive = d =>
            {
                if (passiveSlot == 1)
                {
                    d.attackId_1 = "1102";
                    d.attackId_2 = "-1";
                    d.attackDistance_2 = -1;
                }
                else
                {
                    d.attackId_2 = "1102";
                }
            };
            Character other = sharesPrefabWith == null ? null : Spawn(sharesPrefabWith, 5);
            Spawn(id, 19.5f, passive);
            if (other != null)
            {
                other.State = CharacterState.DEAD;
                for (int i = 0; i < 500 && other.gameObject.activeSelf; i++) Engine.Frame();
                Assert.Same(other, Spawn(id, 19.5f, passive));
            }

            GameRun.Frames(200);

            Assert.Empty(Engine.Errors);
        }

        /// <summary>
        /// The unit stops to wait on its cooldowns and is recycled in that same frame, as a frozen
        /// unit whose blood runs out is; the unit that takes its body next decides and attacks.
        /// </summary>
        [Theory]
        [InlineData("100")]
        [InlineData("104")]
        [InlineData("107")]
        [InlineData("112")]
        public void AUnitRecycledAsItStopsForCooldownsLeavesNoPauseToTheNext(string id)
        {
            FightTests.StartFight();
            Character unit = Spawn(id, 19.5f);
            bool held = false;
            for (int i = 0; i < 1000 && !held; i++)
            {
                bool prepared = Prepared(unit);
                Engine.Frame();
                held = prepared && !Prepared(unit) && unit.State == CharacterState.IDLE_FIGHT;
            }
            Assert.True(held);
            unit.OnDead();
            unit.AnimationBridge.RecycleCadaver();

            Character next = Spawn(id, 19.5f);
            Assert.Same(unit, next);
            for (int i = 0; i < 150 && next.Attacks.AttackCount == 0; i++) Engine.Frame();

            Assert.True(next.Attacks.AttackCount > 0);
        }

        [Fact]
        public void AHeroWithAPassiveFirstAttackMeetsAnEnemyWithoutThrowing()
        {
            CharacterLoader loader = FightTests.StartFight();
            StrategyGameData.Instance.characterDataConfig.characterDataDictionary["997"].attackId_1 = "1102";
            Assert.True(Engine.Click("FightViewTest/btn_restart"));
            GameRun.Frames(50);
            Character hero = FightSceneManager.Instance.MainPlayer;
            CharacterData enemy = StrategyGameData.Instance.characterDataConfig.characterDataDictionary["100"].Clone();
            loader.GenerateOneUnit(enemy, TeamType.Opponent, new BornConfig(hero.transform.position + Vector3.right * 3), StrategyGameData.Instance.npcConfig.npcDataDictionary["10001"]);

            GameRun.Frames(100);

            Assert.Empty(Engine.Errors);
        }
    }
}
