/*
 * Shows tutorial guide steps, keyed by string IDs, as overlay views. A start event looks up the
 * step's GuideData. If PlayerPrefs already holds that step's ID, the step counts as finished and
 * control follows IDJump. Otherwise the guide view prefab is instantiated at once, or after a
 * coroutine finds MapView or FightView under the object tagged UIRoot. An end event saves
 * completion and, unless the next ID is held back, starts the step named by NextID. Start must
 * load the prefab and the dictionary before the first start event arrives, and Update turns key
 * presses into start events for fixed step IDs.
 */
using UnityEngine;
using System.Collections;
using ZendaRa.StrategyGameKit;
using System.Collections.Generic;
using ZendaRa;
using Debug = UnityEngine.Debug;

public class GuideManager : MonoBehaviour
{
   /// <summary>
   /// Set by Awake to the first GuideManager that wakes; a later instance leaves it pointing at the
   /// first one.
   /// </summary>
   public static GuideManager Instance;

	//The Guide 
    public static bool GuideStarts=true;
    /// <summary>
    /// Looked up again on every start event by the object name "Canvas", so a scene without such an
    /// active object makes OnGuideStart throw.
    /// </summary>
    public Transform rootCanvas;	
	public GameObject guideViewPrefab;
    public string currentGuideId;
	/// <summary>
	/// Config table from StrategyGameData, filled in Start; a step ID that is not a key here is
	/// ignored by OnGuideStart.
	/// </summary>
	Dictionary<string,GuideData> guideDictionary;
	/// <summary>
	/// Data of the step most recently started. It is overwritten on every start, including each
	/// jump, so coroutines receive their step as a parameter instead.
	/// </summary>
	GuideData gd;

   /// <summary>
   /// Awake runs before Start and OnEnable, so Instance is set before the first event can arrive.
   /// </summary>
   void  Awake()
   {
	if(Instance==null)
	   {
	       Instance=this;
	   }
   }
   void Start()
   {
		guideViewPrefab=Resources.Load<GameObject>("View/HomeScene/GuideView");
		guideDictionary=StrategyGameData.Instance.guideDataConfig.guideDataDictionary;
   }

   /// <summary>
   /// Paired with OnDisable so a disabled manager stops reacting to guide events.
   /// </summary>
   void OnEnable()
   {
       XJEventManager.Instance.AddListener(XJEventType.GUIDE_EVENT_START, OnGuideStart);
       XJEventManager.Instance.AddListener(XJEventType.GUIDE_EVENT_END, OnGuideEnd);
   }

   void OnDisable()
   {
       XJEventManager.Instance.RemoveListener(XJEventType.GUIDE_EVENT_START, OnGuideStart);
       XJEventManager.Instance.RemoveListener(XJEventType.GUIDE_EVENT_END, OnGuideEnd);
   }

   /// <summary>
   /// Entry for GUIDE_EVENT_START and also called directly by OnGuideEnd and by itself while
   /// following jumps.
   /// </summary>
   public void OnGuideStart(System.Object sender, System.EventArgs args)
   {	
		//寻找Canvas
		rootCanvas=GameObject.Find("Canvas").transform;
        // The cast assumes every start event carries a GuideEvent; any other EventArgs throws
        // here.
        GuideEvent guideEvent=(GuideEvent)args;
        currentGuideId=guideEvent.GuideId;
		if(guideDictionary.ContainsKey(currentGuideId))
		{
			guideDictionary=StrategyGameData.Instance.guideDataConfig.guideDataDictionary;
			gd=guideDictionary[currentGuideId];


			//判断该步骤是否已经结束
			if(GuideEndDetect(currentGuideId))
			{
			   Debug.Log("This step is end");
			   // "99999" as IDJump ends the jump chain with no view shown.
			   if(gd.IDJump=="99999")
			   {
			      Debug.Log("this guide is totaly ended");
			      return;
			   }
			   Debug.Log("id:"+gd.ID+"this guide is jumped to "+gd.IDJump);
			   // Recursive jump: if step A is finished and its IDJump is B, B is started. If B is
			   // finished too, its own IDJump is followed, until the chain reaches an unfinished
			   // step, an unknown ID or "99999".
			   OnGuideStart(this,new GuideEvent(gd.IDJump));
			}
			else
			{
				// The return-button steps wait for MapView and the fight steps 11005 and 18003 wait
				// for FightView before the overlay appears. All other steps show it at once.
				switch(currentGuideId)
				{
					case "11007"://返回按钮指引
					case "14007":
					case "17007":
					case "18004":
					StartCoroutine(GetReturnRoot(gd));
						break;
					case "11005":
					case "18003":
					StartCoroutine(GetFightRoot(gd));
						break;
					default:
						// Awake and OnEnable of the new view run inside Instantiate, before
						// guideData is set on the next line, so the view can only read its data
						// from Start onward.
						GameObject go=GameObject.Instantiate(guideViewPrefab);
						go.GetComponent<GuideView_>().guideData = gd;
						break;
				}
			}
		}
   }

   /// <summary>
   /// Handler for GUIDE_EVENT_END; the event must carry a GuideData as well as an ID.
   /// </summary>
   void OnGuideEnd(System.Object sender, System.EventArgs args)
   {
       GuideEvent guideEvent=(GuideEvent)args;
       // The saved key is IDCanBeEnded, which can differ from the step's own ID. Only the key's
       // existence matters, because GuideEndDetect never reads the stored 0.
       PlayerPrefs.SetFloat(guideEvent.guideData.IDCanBeEnded,0);//保存步骤结束
	   //21002禁止跳转剧情
		if(guideEvent.guideData.NextID=="12002"||guideEvent.guideData.NextID=="20002"||guideEvent.guideData.NextID=="21002"||guideEvent.guideData.NextID=="15002")//禁止冲锋
		{
			// When NextID is 12002, 20002, 21002 or 15002, completion is saved but the chain stops
			// and no next step starts here.
			return;
		}else if(guideEvent.guideData.NextID=="12001"||guideEvent.guideData.NextID=="15001"||guideEvent.guideData.NextID=="18001")//立即禁止冲锋
		{
			// When NextID is 12001, 15001 or 18001, a block event carrying this step's own ID is
			// posted instead of starting the next step.
			XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_BLOCK,this,new GuideEvent(guideEvent.guideData.ID));
			return;
		}else if(guideEvent.GuideId=="99999")//跳过
		{
			// This test uses the event's GuideId, not NextID, so an end event posted with ID
			// "99999" saves completion and then stops.
			return;
		}
		else 
		if(guideEvent.guideData.ID=="14006"||guideEvent.guideData.ID=="11006"||guideEvent.guideData.ID=="17006")
		{
			// Steps 14006, 11006 and 17006 are also saved under their own ID, so starting them
			// again later jumps past them.
			PlayerPrefs.SetFloat(guideEvent.guideData.ID,0);
		}
		// Example: a step with NextID "13002" ends, its IDCanBeEnded key is saved, and 13002 is
		// started. If 13002 is already saved, its IDJump is followed instead.
		OnGuideStart(this,new GuideEvent(guideEvent.guideData.NextID));
   }

   /// <summary>
   /// A step is finished whenever PlayerPrefs has its ID as a key, whatever the stored value is.
   /// </summary>
   bool GuideEndDetect(string ID)
   {	
      return PlayerPrefs.HasKey(ID);
   }
 
	void Update()
	{
		// Each key below is checked on its own, so keys pressed in the same frame each post their
		// start event in this order. Q and O both start 11001.
		if(Input.anyKeyDown)
		{	
			if(Input.GetKeyDown(KeyCode.Q)){
				// The sender is the boxed int 0, not this manager.
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("11001"));
			}
			if(Input.GetKeyDown(KeyCode.W)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("11002"));
			}
			if(Input.GetKeyDown(KeyCode.E)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("11003"));
			}
			if(Input.GetKeyDown(KeyCode.R)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("11004"));
			}
			if(Input.GetKeyDown(KeyCode.T)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("11005"));
			}
			if(Input.GetKeyDown(KeyCode.Y)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("11006"));
			}
			if(Input.GetKeyDown(KeyCode.U)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("11007"));
			}
			if(Input.GetKeyDown(KeyCode.I)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("11008"));
			}
			if(Input.GetKeyDown(KeyCode.O)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("11001"));
			}
			if(Input.GetKeyDown(KeyCode.P)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("12001"));
			}
			if(Input.GetKeyDown(KeyCode.A)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("12002"));
			}
			if(Input.GetKeyDown(KeyCode.S)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("13001"));
			}
			if(Input.GetKeyDown(KeyCode.D)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("13002"));
			}
			if(Input.GetKeyDown(KeyCode.F)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("13003"));
			}
			if(Input.GetKeyDown(KeyCode.G)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("14001"));
			}
			if(Input.GetKeyDown(KeyCode.H)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("14002"));
			}
			if(Input.GetKeyDown(KeyCode.J)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("14003"));
			}
			if(Input.GetKeyDown(KeyCode.K)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("14004"));
			}
			if(Input.GetKeyDown(KeyCode.Z)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("14005"));
			}
			if(Input.GetKeyDown(KeyCode.X)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("14006"));
			}
			if(Input.GetKeyDown(KeyCode.C)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("14007"));
			}
			if(Input.GetKeyDown(KeyCode.V)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("14008"));
			}
			if(Input.GetKeyDown(KeyCode.B)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("15001"));
			}
			if(Input.GetKeyDown(KeyCode.N)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("15002"));
			}
			if(Input.GetKeyDown(KeyCode.M)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("15003"));
			}
			if(Input.GetKeyDown(KeyCode.Keypad0)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("15004"));
			}
			if(Input.GetKeyDown(KeyCode.Keypad1)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("16001"));
			}
			if(Input.GetKeyDown(KeyCode.Keypad2)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("16002"));
			}
			if(Input.GetKeyDown(KeyCode.Keypad3)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("16003"));
			}
			if(Input.GetKeyDown(KeyCode.Keypad4)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("16004"));
			}
			if(Input.GetKeyDown(KeyCode.Keypad5)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("16005"));
			}
			if(Input.GetKeyDown(KeyCode.Keypad6)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("16006"));
			}
			if(Input.GetKeyDown(KeyCode.Keypad7)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("17001"));
			}
			if(Input.GetKeyDown(KeyCode.Keypad8)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("17002"));
			}
			if(Input.GetKeyDown(KeyCode.Keypad9)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("17003"));
			}
			if(Input.GetKeyDown(KeyCode.Alpha1)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("17004"));
			}
			if(Input.GetKeyDown(KeyCode.Alpha2)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("17005"));
			}
			if(Input.GetKeyDown(KeyCode.Alpha3)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("17006"));
			}
			if(Input.GetKeyDown(KeyCode.Alpha4)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("17007"));
			}
			if(Input.GetKeyDown(KeyCode.L)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("17008"));
			}
			if(Input.GetKeyDown(KeyCode.Alpha5)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("18001"));
			}
			if(Input.GetKeyDown(KeyCode.Alpha6)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("18002"));
			}
			if(Input.GetKeyDown(KeyCode.Alpha7)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("18003"));
			}
			if(Input.GetKeyDown(KeyCode.Alpha8)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("19001"));
			}
			if(Input.GetKeyDown(KeyCode.Alpha9)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("19002"));
			}
			if(Input.GetKeyDown(KeyCode.Alpha0)){
				XJEventManager.Instance.PostNotification(XJEventType.GUIDE_EVENT_START,0,new GuideEvent("21001"));
			}
			if(Input.GetKeyDown(KeyCode.Space)){
				// Saving these keys makes each listed step count as finished, so starting it
				// follows its IDJump instead of showing it.
				PlayerPrefs.SetFloat("11001",0);
				PlayerPrefs.SetFloat("12001",0);
				PlayerPrefs.SetFloat("13001",0);
				PlayerPrefs.SetFloat("14001",0);
				PlayerPrefs.SetFloat("15001",0);
				PlayerPrefs.SetFloat("16001",0);
				PlayerPrefs.SetFloat("17001",0);
				PlayerPrefs.SetFloat("18001",0);
				PlayerPrefs.SetFloat("19001",0);
			}
		}
	}
	/// <summary>
	/// Polls until MapView exists under the UIRoot-tagged object. There is no timeout, so it keeps
	/// polling until found or until the manager's GameObject is deactivated or destroyed.
	/// </summary>
	IEnumerator GetReturnRoot(GuideData gd)
	{
		GameObject go=null;
		while(true)
		{
			try{
				// A missing UIRoot or MapView throws a NullReferenceException here. The empty
				// catch turns that into another polling round.
				go=GameObject.FindGameObjectWithTag("UIRoot").transform.Find("MapView").gameObject;
			}
			catch{}
			if(go!=null)
			{
				break;
			}
			// Waits about one frame's time between checks.
			yield return Yielders.GetWaitForSeconds(Time.deltaTime);
		}
		GameObject guidego=GameObject.Instantiate(guideViewPrefab);
		// gd is the step that began the wait, even if another step started during it.
		guidego.GetComponent<GuideView_>().guideData = gd;
		StopCoroutine("GetReturnRoot");
	}
	/// <summary>
	/// Same polling as GetReturnRoot, but it waits for FightView under UIRoot.
	/// </summary>
	IEnumerator GetFightRoot(GuideData gd)
	{
		GameObject go=null;
		while(true)
		{
			try{
				go=GameObject.FindGameObjectWithTag("UIRoot").transform.Find("FightView").gameObject;
			}
			catch{}
			if(go!=null)
			{
				break;
			}
			// Yielding null checks again on the next frame.
			yield return null;
		}
		GameObject guidego=GameObject.Instantiate(guideViewPrefab);
		// gd is the step that began the wait, as in GetReturnRoot.
		guidego.GetComponent<GuideView_>().guideData = gd;
		StopCoroutine("GetFightRoot");
	}

}
