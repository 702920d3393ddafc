/*
 * A test overlay. Each frame it prints both team sizes from CharacterLoader and the current energy
 * from FightSceneManager, cut to an int. Its two buttons call FightSceneManager's kill-all and
 * test-restart methods.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 测试场景界面：显示双方人数和能量，按钮可清场或重新开始
/// </summary>
public class FightViewTest : BaseView
{
    private Text infoText;

    public override void InitOnce()
    {
        base.InitOnce();
        infoText = transform.Find("info").GetComponent<Text>();
        transform.Find("btn_kill").GetComponent<Button>().onClick.AddListener(() => FightSceneManager.Instance.KillAllCharacter());
        transform.Find("btn_restart").GetComponent<Button>().onClick.AddListener(() => FightSceneManager.Instance.InitForTest());
    }

    void Update()
    {
        // The text is not updated until CharacterLoader has an instance, so the view can exist
        // before the fight is loaded.
        if (CharacterLoader.Instance == null)
        {
            return;
        }
        infoText.text = "player " + CharacterLoader.Instance.PlayerTeamList.Count
            + " opponent " + CharacterLoader.Instance.OpponentTeamList.Count
            + " energy " + (int)FightSceneManager.Instance.CurrentEnergy;
    }
}
