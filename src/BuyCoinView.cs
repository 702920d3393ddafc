/*
 * Runs the diamond shop. InitOnce binds six boxes to the first six recharge config rows, showing
 * each row's diamond count and handing its ButtonIap the product looked up by the row's
 * rechargeId. Purchase results arrive as IAP_EVENT notifications, listened for while the
 * GameObject is enabled. A successful one is matched to a row by product id, that row's diamonds
 * are added to the profile, and the shop pops. OnExit destroys the GameObject, which also runs
 * OnDisable and removes the listener.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using StrategyGameKit = ZendaRa.StrategyGameKit;

public class BuyCoinView : BaseView
{
    List<RechargeData> shopData;
    ButtonIap buttonIap;
    ButtonIap buttonIap1;
    ButtonIap buttonIap2;
    ButtonIap buttonIap3;
    ButtonIap buttonIap4;
    ButtonIap buttonIap5;

    Button close;

    Text goldCount1;
    Text goldCount2;
    Text goldCount3;
    Text goldCount4;
    Text goldCount5;
    Text goldCount6;
    Text title;

    GameObject titleImg;

    public BuyCoinView() { }

    void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.IAP_EVENT, Success);
    }

    void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.IAP_EVENT, Success);
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Destroy(gameObject);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }

    public override void InitOnce()
    {
        base.InitOnce();

        // Needs at least six rows, and every rechargeId must be a key of iapProductDataDictionary,
        // or the indexing below throws.
        shopData = StrategyGameKit.StrategyGameData.Instance.rechargeDataConfig.rechargeDataList;
        goldCount1 = transform.Find("box1/Text").GetComponent<Text>();
        goldCount2 = transform.Find("box1 (1)/Text").GetComponent<Text>();
        goldCount3 = transform.Find("box1 (2)/Text").GetComponent<Text>();
        // Rows 3 to 5 go to boxes "box1 (5)", "box1 (4)" and "box1 (3)" in that order; the buttons
        // below use the same mapping, so each box's label and product stay paired.
        goldCount4 = transform.Find("box1 (5)/Text").GetComponent<Text>();
        goldCount5 = transform.Find("box1 (4)/Text").GetComponent<Text>();
        goldCount6 = transform.Find("box1 (3)/Text").GetComponent<Text>();
        goldCount1.text = "x" + shopData[0].diamondCount.ToString();
        goldCount2.text = "x" + shopData[1].diamondCount.ToString();
        goldCount3.text = "x" + shopData[2].diamondCount.ToString();
        goldCount4.text = "x" + shopData[3].diamondCount.ToString();
        goldCount5.text = "x" + shopData[4].diamondCount.ToString();
        goldCount6.text = "x" + shopData[5].diamondCount.ToString();
        buttonIap = transform.Find("box1/Button").GetComponent<ButtonIap>();
        buttonIap1 = transform.Find("box1 (1)/Button").GetComponent<ButtonIap>();
        buttonIap2 = transform.Find("box1 (2)/Button").GetComponent<ButtonIap>();
        buttonIap3 = transform.Find("box1 (5)/Button").GetComponent<ButtonIap>();
        buttonIap4 = transform.Find("box1 (4)/Button").GetComponent<ButtonIap>();
        buttonIap5 = transform.Find("box1 (3)/Button").GetComponent<ButtonIap>();
        buttonIap.Init(ZendaRaData.Instance.iapProductDataDictionary[shopData[0].rechargeId]);
        buttonIap1.Init(ZendaRaData.Instance.iapProductDataDictionary[shopData[1].rechargeId]);
        buttonIap2.Init(ZendaRaData.Instance.iapProductDataDictionary[shopData[2].rechargeId]);
        buttonIap3.Init(ZendaRaData.Instance.iapProductDataDictionary[shopData[3].rechargeId]);
        buttonIap4.Init(ZendaRaData.Instance.iapProductDataDictionary[shopData[4].rechargeId]);
        buttonIap5.Init(ZendaRaData.Instance.iapProductDataDictionary[shopData[5].rechargeId]);
        close = transform.Find("Button_close").GetComponent<Button>();

        titleImg = transform.Find("Shop/box_title/Image/Image").gameObject;
        title = transform.Find("Shop/box_title/Text").GetComponent<Text>();
        title.text = LTLocalization.GetText("1");


        // Only CN and EN are handled; any other language keeps the visibility set in the prefab.
        switch (LTLocalization.LanguageType)
        {
            case LanguageType.CN:
                title.gameObject.SetActive(true);
                titleImg.SetActive(false);
                break;
            case LanguageType.EN:
                title.gameObject.SetActive(false);
                titleImg.SetActive(true);
                break;
        }

        close.onClick.AddListener(delegate { AudioManager.Instance.PlayTone("UI_Click"); Singleton<ContextManager>.Instance.Pop(); });
    }
    void Success(object sender, System.EventArgs args)
    {
        // The list is read here too, so the handler does not depend on InitOnce having cached it.
        shopData = StrategyGameKit.StrategyGameData.Instance.rechargeDataConfig.rechargeDataList;
        // The cast throws InvalidCastException if other EventArgs are posted under IAP_EVENT.
        IapEventArgs e = (IapEventArgs)args;
        if (e.Success)
        {
            // The first row whose product id matches is credited; an unmatched product credits
            // nothing, but the shop still pops.
            if (e.iapProductId == ZendaRaData.Instance.iapProductDataDictionary[shopData[0].rechargeId].id)
            {
                StrategyGameKit.StrategyGameData.Instance.profile.Diamond += shopData[0].diamondCount;
            }
            else if (e.iapProductId == ZendaRaData.Instance.iapProductDataDictionary[shopData[1].rechargeId].id)
            {
                StrategyGameKit.StrategyGameData.Instance.profile.Diamond += shopData[1].diamondCount;
            }
            else if (e.iapProductId == ZendaRaData.Instance.iapProductDataDictionary[shopData[2].rechargeId].id)
            {
                StrategyGameKit.StrategyGameData.Instance.profile.Diamond += shopData[2].diamondCount;
            }
            else if (e.iapProductId == ZendaRaData.Instance.iapProductDataDictionary[shopData[3].rechargeId].id)
            {
                StrategyGameKit.StrategyGameData.Instance.profile.Diamond += shopData[3].diamondCount;
            }
            else if (e.iapProductId == ZendaRaData.Instance.iapProductDataDictionary[shopData[4].rechargeId].id)
            {
                StrategyGameKit.StrategyGameData.Instance.profile.Diamond += shopData[4].diamondCount;
            }
            else if (e.iapProductId == ZendaRaData.Instance.iapProductDataDictionary[shopData[5].rechargeId].id)
            {
                StrategyGameKit.StrategyGameData.Instance.profile.Diamond += shopData[5].diamondCount;
            }
            // Reached only on success; a failed purchase leaves the shop open.
            Singleton<ContextManager>.Instance.Pop();
        }
    }

}
