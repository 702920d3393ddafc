/*
 * Confirms a diamond-for-gold exchange. The dialog shows the cost from global config entry "114".
 * Confirm checks the profile's diamonds, rolls gold and an image from the diamond2Gold table,
 * moves the currencies and pushes a congratulation context carrying both; too few diamonds pushes
 * a tip context instead. InitOnce must run before any click, since the handlers use the widgets
 * and dictionary it caches.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class AcitivityConfirmView : BaseView
{
    public static AcitivityConfirmView Instance;

    /// <summary>
    /// Inclusive [x, y] bands of the 1–9999 roll; band i selects row i of the diamond2Gold table,
    /// so the list must not outgrow that table.
    /// </summary>
    public List<Vector2> randomRange;//概率随机分配列表

    public ReturnType returnType;

    Button buttonReturn;

    Text describeText;
    Text describe1Text;
    Text diamondText;
    Text cancelText;
    Text confirmText;

    Button cancelBtn;
    Button confirmBtn;

    int gold;
    string imageName;

    Dictionary<string, GlobalData> globalDataDictionary;

    public AcitivityConfirmView() { }


    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    void InitAcitivityConfirmViewOnce()
    {
        describeText = transform.Find("bg/Text").GetComponent<Text>();
        describe1Text = transform.Find("bg/Text (1)").GetComponent<Text>();
        diamondText = transform.Find("bg/Image/Text (1)").GetComponent<Text>();
        cancelText = transform.Find("bg/Button_left/Text (1)").GetComponent<Text>();
        confirmText = transform.Find("bg/Button_right/Text (1)").GetComponent<Text>();

        cancelBtn = transform.Find("bg/Button_left").GetComponent<Button>();
        confirmBtn = transform.Find("bg/Button_right").GetComponent<Button>();

        globalDataDictionary = StrategyGameData.Instance.globalDataConfig.globalDataDictionary;

        // The same entry is charged in OnClickButtonConfirm, so the shown and deducted costs
        // always agree.
        diamondText.text = globalDataDictionary["114"].value + string.Empty;

        describeText.text = LTLocalization.GetText("11");
        describe1Text.text = LTLocalization.GetText("12");
        cancelText.text = LTLocalization.GetText("1019");
        confirmText.text = LTLocalization.GetText("1018");

    }

    void Register()
    {
        cancelBtn.onClick.AddListener(OnClickButtonReturn);
        confirmBtn.onClick.AddListener(OnClickButtonConfirm);
    }

    public override void InitOnce()
    {
        InitAcitivityConfirmViewOnce();
        Register();
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        gameObject.SetActive(false);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        gameObject.SetActive(false);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        gameObject.SetActive(true);
        // Resuming means the congratulation or tip context on top was popped; popping again closes
        // this dialog too.
        Singleton<ContextManager>.Instance.Pop();
    }

    void OnClickButtonReturn()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Pop();
    }

    private void GetRandomGold()
    {
        // Integer overload, so the roll is 1 to 9999 and never 10000.
        float randomValue = UnityEngine.Random.Range(1, 10000);
        float chance = 0.1f;
        List<Diamond2GoldData> diamond2GoldDataList = StrategyGameData.Instance.diamond2GoldDataConfig.diamond2GoldDataList;
        // Every band is tested and the last one holding the roll wins; with no match, chance stays
        // 0.1 and only a row whose chance is exactly 0.1 can be picked.
        for (int i = 0; i < randomRange.Count; i++)
        {
            if (randomValue <= randomRange[i].y)
            {
                if (randomValue >= randomRange[i].x)
                {
                    chance = diamond2GoldDataList[i].chance;
                }
            }
        }

        // Rows are found again by chance value, so the last row sharing it wins; if none matches,
        // gold and imageName keep the previous roll.
        for (int j = 0; j < diamond2GoldDataList.Count; j++)
        {
            if (chance == diamond2GoldDataList[j].chance)
            {
                // Integer overload: min 100 and max 200 give 100 to 199.
                gold = UnityEngine.Random.Range(diamond2GoldDataList[j].goldRandomMin, diamond2GoldDataList[j].goldRandomMax);
                imageName = diamond2GoldDataList[j].goldImageName;
            }
        }
    }

    void OnClickButtonConfirm()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        float diamondCost = globalDataDictionary["114"].value;
        //判断钻石数量
        if (StrategyGameData.Instance.profile.Diamond >= diamondCost)
        {
            GetRandomGold();
            // The cost is truncated to int before deducting; 60 diamonds and a cost of 50 leave
            // 10.
            StrategyGameData.Instance.profile.Diamond -= (int)globalDataDictionary["114"].value;
            StrategyGameData.Instance.profile.Gold += gold;
            Singleton<ContextManager>.Instance.Push(new CongratulationContext(gold, imageName));
        }
        else
        {
            Singleton<ContextManager>.Instance.Push(new NoDiamondTipContext());
        }

    }
}
