/*
 * Exercises the lineup editor: picking and dropping troops and spells, confirming or closing, a
 * full spell lineup, and a spell slot bought with ad credits. Paths share the Editor prefix, and
 * an index is appended to Troops or Spells to name a candidate item, so Troops + "1" is the item
 * for troop 110. Results are read three ways: from the in-memory FightCandidateConfig, from the
 * PlayerPrefs string arrays it saves to, and from the child counts of the lineup rows or the fight
 * HUD's icons.
 */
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
    /// The lineup editor, opened from the home menu or the stage info. On a new game the lineup is troop 100 and spell
    /// 10000; troops 100 and 110 and spells 10000 and 10014 are unlocked; two troop slots and one
    /// spell slot are open.
    /// </summary>
    public class LineupTests
    {
        const string Editor = "FightCharacterSelectView/bg/";
        const string Troops = Editor + "scrollrect/mask/content/fight_candidate_item";
        const string Spells = Editor + "skillscrollrect/mask/content/fight_skillCandidate_item";

        /// <summary>
        /// Boots to the home menu and opens the editor with the embattle button.
        /// </summary>
        static void OpenEditor()
        {
            StartHome();
            Engine.Click("HomeSceneMainMenuView/embattle");
        }

        static FightCandidateConfig Lineup() => StrategyGameData.Instance.fightCandidateConfig;

        static Transform Editors(string path) => GameObject.FindWithTag("UIRoot").transform.Find(Editor + path);

        /// <summary>
        /// Icon names of the HUD buttons in a box, in order
        /// </summary>
        static string[] Icons(Transform box) =>
            Enumerable.Range(0, box.childCount).Select(i => box.GetChild(i).Find("icon").GetComponent<Image>().sprite.name).ToArray();

        [Fact]
        public void ConfirmedMovesAreSavedAndTheNextFightsHudShowsThem()
        {
            StartHome();
            Engine.Click("HomeSceneMainMenuView/play");
            Engine.Click("MapView/1001");
            Engine.Click("LevelInfo/bg/Button (1)");
            // Trace from the new-game lineup of 100 and 10000. Troop item 1 adds 110, then tapping
            // the lineup's first clone drops 100. Spell item 0 drops 10000, then spell item 1 adds
            // 10014. The result is 110 and 10014.
            Engine.Click(Troops + "1");
            Engine.Click(Editor + "Image/CombatlineUp/fight_candidate_item(Clone)");
            Engine.Click(Spells + "0");
            Engine.Click(Spells + "1");
            Engine.Click(Editor + "Button");

            // Confirm writes both PlayerPrefs keys and returns to the screen the editor was opened
            // from, here LevelInfo.
            Assert.Equal("LevelInfo", TopView());
            Assert.Equal(new[] { "110" }, PlayerPrefsX.GetStringArray("FightCandidateConfigKey"));
            Assert.Equal(new[] { "10014" }, PlayerPrefsX.GetStringArray("FightMagiCandidatecConfigKey"));

            // The fight's HUD is expected to show exactly the saved lineup, one icon each.
            Engine.Click("LevelInfo/bg/Button");
            GameRun.Frames(5);
            Transform hud = GameObject.FindWithTag("UIRoot").transform.Find("FightView");
            Assert.Equal(new[] { "player_110" }, Icons(hud.Find("box_combat")));
            Assert.Equal(new[] { "skill_10014" }, Icons(hud.Find("box_skill/box")));
        }

        [Fact]
        public void ClosingWithoutConfirmKeepsTheOldLineup()
        {
            OpenEditor();
            Engine.Click(Troops + "1");
            Engine.Click(Spells + "0");
            // Closing with btn_close drops the edits: memory and the saved key keep 100 and 10000,
            // and reopening rebuilds each row with one item.
            Engine.Click(Editor + "btn_close");

            Assert.Equal("HomeSceneMainMenuView", TopView());
            Assert.Equal(new[] { "100" }, Lineup().FightCandidateList);
            Assert.Equal(new[] { "10000" }, Lineup().FightMagiCandidateList);
            Assert.Equal(new[] { "100" }, PlayerPrefsX.GetStringArray("FightCandidateConfigKey"));

            Engine.Click("HomeSceneMainMenuView/embattle");
            Assert.Equal(1, Editors("Image/CombatlineUp").childCount);
            Assert.Equal(1, Editors("skillbg/CombatlineUp").childCount);
        }

        [Fact]
        public void AFullLineupTakesNoMore()
        {
            OpenEditor();
            // The one open spell slot is held by 10000, so spell 10014 is neither added nor marked
            // selected, and confirming still saves 10000 alone.
            Engine.Click(Spells + "1");

            Assert.Equal(1, Editors("skillbg/CombatlineUp").childCount);
            Assert.False(Editors("skillscrollrect/mask/content/fight_skillCandidate_item1/bg/select").gameObject.activeSelf);
            Engine.Click(Editor + "Button");
            Assert.Equal(new[] { "10000" }, Lineup().FightMagiCandidateList);
        }

        [Fact]
        public void ASlotBoughtWithAdCreditsOpensAndTakesASpell()
        {
            StartHome();
            // Two ads clicks give two credits, and buying the slot spends both, leaving 0.
            Engine.Click("HomeSceneMainMenuView/ads");
            Engine.Click("HomeSceneMainMenuView/ads");
            Engine.Click("HomeSceneMainMenuView/embattle");

            Engine.Click(Editor + "skillbg/slot1/lock");
            Assert.Equal("BuySlotView", TopView());
            Engine.Click("BuySlotView/bg/ButtonAds");

            Assert.Equal(0, StrategyGameData.Instance.profile.AdsCount);
            // Two spell slots are now open, and the editor is back on top with slot1's lock
            // hidden.
            Assert.Equal(2, PlayerPrefs.GetInt("CurrentCombatMagicSlotId"));
            Assert.Equal("FightCharacterSelectView", TopView());
            Assert.False(Editors("skillbg/slot1/lock").gameObject.activeSelf);

            // With the second slot open, spell 10014 joins 10000 instead of being refused.
            // Confirming returns to the home menu, where the editor was opened.
            Engine.Click(Spells + "1");
            Engine.Click(Editor + "Button");
            Assert.Equal(new[] { "10000", "10014" }, Lineup().FightMagiCandidateList);
            Assert.Equal("HomeSceneMainMenuView", TopView());
        }
    }
}
