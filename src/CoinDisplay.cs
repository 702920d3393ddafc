/*
 * Shows the player's current gold in coinText and opens the activity screen when the coin button
 * is clicked. It redraws on Start and on every enable, then stays current by subscribing Refresh
 * to the profile's gold event while enabled and unsubscribing on disable.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class CoinDisplay : MonoBehaviour
{
    public Text coinText;//金币UI

    public Button coinBtn; //金币按钮

    // Use this for initialization
    void Start()
    {
        Refresh(0);

        // Clearing listeners added from script first means this handler is attached only once.
        coinBtn.onClick.RemoveAllListeners();
        coinBtn.onClick.AddListener(OnCoinButtonClick);


    }

    /// <summary>
    /// 金币按钮点击事件
    /// </summary>
    void OnCoinButtonClick()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        //打开活动界面
        Singleton<ContextManager>.Instance.Push(new AcitivityContext());
      
    }
    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="gap"></param>
    public void Refresh(int gap)
    {
        // The gold change arrives as gap but is ignored; the full Gold total is always read, and
        // without a coinText nothing happens.
        if (coinText != null) 
        {
            coinText.text = StrategyGameData.Instance.profile.Gold.ToString();
        }
    }

    /// <summary>
    /// 脚本能用时的回调
    /// </summary>
    void OnEnable()
    {
        Refresh(0);

        StrategyGameData.Instance.profile.goldRefreshEvent += Refresh;
    }

    /// <summary>
    /// 脚本不能用时的回调
    /// </summary>
    void OnDisable()
    {
        //这句话就是为了防止在本游戏关闭时出现空引用
        if (StrategyGameData.Instance != null)
        {
            StrategyGameData.Instance.profile.goldRefreshEvent -= Refresh;
        }
    }
}
