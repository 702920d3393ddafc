using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// The tutorial overlay of one guide step (View/HomeScene/GuideView). Instance is set while one is
/// on screen; the home menu and the carousel ignore input meanwhile. It shows the step's
/// conversation; a touchButton step ends with a click on the button at buttonPath (under UIRoot),
/// which the overlay lets touches through to, any other step with a click on the overlay. Then it
/// posts GUIDE_EVENT_END and closes.
/// </summary>
public class GuideView_ : MonoBehaviour, ICanvasRaycastFilter
{
    public static GuideView_ Instance;

    public GuideData guideData;

    Button maskBtn;
    Button targetBtn;
    GameObject conversationObj;
    Text conversationText;

    void Awake()
    {
        Instance = this;
        // The manager creates the overlay without a parent; it goes on top of the scene's UI.
        name = "GuideView";
        transform.SetParent(GameObject.FindWithTag("UIRoot").transform, false);
    }

    // guideData is set right after Instantiate, so the step is read here, not in Awake.
    void Start()
    {
        maskBtn = transform.Find("mask").GetComponent<Button>();
        conversationObj = transform.Find("conversation").gameObject;
        conversationText = transform.Find("conversation/Text").GetComponent<Text>();

        conversationObj.SetActive(guideData.haveAConverstation);
        conversationText.text = guideData.converstationContext;

        if (!guideData.touchButton)
        {
            maskBtn.onClick.AddListener(OnGuideEnd);
        }
    }

    // The step's button may belong to a view that opens later (a chain resumed after a restart
    // starts at a step deeper in the menus), so it is looked for until it is there.
    void Update()
    {
        if (guideData.touchButton && targetBtn == null)
        {
            Transform target = transform.parent.Find(guideData.buttonPath);
            if (target != null && target.gameObject.activeInHierarchy)
            {
                targetBtn = target.GetComponent<Button>();
                targetBtn.onClick.AddListener(OnGuideEnd);
            }
        }
    }

    // The overlay blocks every touch but those on the step's button.
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        return targetBtn == null || !RectTransformUtility.RectangleContainsScreenPoint((RectTransform)targetBtn.transform, sp, eventCamera);
    }

    void OnGuideEnd()
    {
        // The target button outlives the overlay, so its listener goes with it.
        if (targetBtn != null)
        {
            targetBtn.onClick.RemoveListener(OnGuideEnd);
        }
        Instance = null;
        Destroy(gameObject);
        // The next step's overlay may be created during this call.
        Singleton<XJEventManager>.Instance.PostNotification(XJEventType.GUIDE_EVENT_END, this, new GuideEvent(guideData.ID));
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
