using UnityEngine;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The tutorial overlay of one guide step (View/HomeScene/GuideView). Instance is set while one is
/// on screen; the home menu and the carousel ignore input meanwhile.
/// </summary>
public class GuideView_ : MonoBehaviour
{
    public static GuideView_ Instance;

    public GuideData guideData;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }
}
