/*
 * Keeps a text showing the profile's diamond count. It refreshes on enable and on each
 * diamondRefreshEvent while enabled, and its button opens the diamond purchase context.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public class DiamondDisplay : MonoBehaviour
{
    public Text diamondText;
    public Button diamondBtn;

    void Start()
    {
        Refresh(0);
        // Clears listeners added from code before adding, so the click handler is registered once.
        diamondBtn.onClick.RemoveAllListeners();
        diamondBtn.onClick.AddListener(OnDiamondButtonClick);
    }

    void OnDiamondButtonClick()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new BuyCoinContext());
    }

    public void Refresh(int gap)
    {
        if (diamondText != null)
        {
            diamondText.text = StrategyGameData.Instance.profile.Diamond.ToString();
        }

        if (gap > 0)
        {
        }
    }

    void OnEnable()
    {
        Refresh(0);
        StrategyGameData.Instance.profile.diamondRefreshEvent += Refresh;
    }

    void OnDisable()
    {
        if (StrategyGameData.Instance != null)
        {
            StrategyGameData.Instance.profile.diamondRefreshEvent -= Refresh;
        }
    }
}
