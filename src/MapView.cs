using System.Collections.Generic;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The stage map: a button per stage of each chapter, named by its stage id and open up to the
/// main mission progress; an open stage shows its info. The return button goes back to the menu
/// and the endless button starts an endless fight.
/// </summary>
public class MapView : BaseView
{
    private Button btn_return;
    private Button btn_endless;

    // 所有章节的关卡ID,按顺序排列
    private List<string> stageIdList;

    public override void InitOnce()
    {
        base.InitOnce();
        btn_return = transform.Find("btn_return").GetComponent<Button>();
        btn_endless = transform.Find("endless").GetComponent<Button>();
        transform.Find("btn_return/Text").GetComponent<Text>().text = LTLocalization.GetText("MapReturn");
        transform.Find("endless/Text").GetComponent<Text>().text = LTLocalization.GetText("MapEndless");
        btn_return.onClick.AddListener(OnClickReturn);
        btn_endless.onClick.AddListener(OnClickEndless);

        stageIdList = new List<string>();
        foreach (ChapterData chapterData in StrategyGameData.Instance.chapterConfig.ChapterDataList)
        {
            foreach (string stageId in chapterData.chapterList)
            {
                string id = stageId;
                stageIdList.Add(id);
                transform.Find(id).GetComponent<Button>().onClick.AddListener(delegate { OnClickStage(id); });
            }
        }
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        Refresh();
    }

    /// <summary>
    /// Stages up to the one in progress are open, the later ones locked.
    /// </summary>
    private void Refresh()
    {
        int progress = stageIdList.IndexOf(StrategyGameData.Instance.profile.MainMissionProgress);
        for (int i = 0; i < stageIdList.Count; i++)
        {
            transform.Find(stageIdList[i]).GetComponent<Button>().interactable = i <= progress;
        }
    }

    private void OnClickStage(string stageId)
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new LevelInfoContext(stageId));
    }

    private void OnClickReturn()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Pop();
    }

    private void OnClickEndless()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        StrategyGameData.Instance.currentGameMode = GameMode.Endless;
        SMSceneManager.Instance.LoadScreen(SceneType.FIGHTSCENE);
    }
}
