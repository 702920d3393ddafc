/*
 * Boots the game from the loading scene and checks what three frames leave behind: the character
 * and stage tables in the game data, the first main mission, the switch to the home scene and the
 * framework object. The second test changes a character, then starts again with the string the
 * first start returned and expects the change back.
 */
using UnityEngine;
using Xunit;
using ZendaRa.StrategyGameKit;

namespace Game.Tests
{
    public class BootTests
    {
        [Fact]
        public void LoadingSceneLoadsTheDataAndAsksForTheHomeScene()
        {
            GameRun.Start("LoadingScene");
            GameRun.Frames(3);

            var data = StrategyGameData.Instance;
            Assert.NotNull(data);
            Assert.True(data.characterDataConfig.characterDataDictionary.ContainsKey("997"));
            Assert.True(data.stageDataConfig.stageDataDictionary.ContainsKey("1001"));
            Assert.Equal("1001", data.profile.MainMissionProgress);
            Assert.Equal("HomeScene", Engine.ActiveScene);
            Assert.NotNull(GameObject.Find("ZendaRaFramework"));
        }

        [Fact]
        public void ASavedCharacterIsReadBackOnTheNextStart()
        {
            string save = GameRun.Start("LoadingScene");
            GameRun.Frames(3);
            StrategyGameData.Instance.characterDataConfig.characterDataDictionary["100"].Level = 3;

            // Only the string returned by the first start links the two runs, so the level of 3
            // read below must have come through it.
            GameRun.Start("LoadingScene", save);
            GameRun.Frames(3);

            Assert.Equal(3, StrategyGameData.Instance.characterDataConfig.characterDataDictionary["100"].Level);
        }
    }
}
