	/*
	 * Runs the in-battle HUD. Enabling the component publishes it as the static Instance and
	 * subscribes six handlers to the game event manager; disabling undoes both, so the add and
	 * remove lists must stay in step. OnEnter picks the normal or endless panel from the current
	 * game mode, spawns one player card per fight candidate and one skill card per skill
	 * candidate, and seeds the labels. After that, LateUpdate keeps the energy and kill counts
	 * current, while events refresh gold and diamonds. Win and fail events push the next context
	 * onto the context stack according to the game mode.
	 */
	using System;
	using System.Collections.Generic;
	using ZendaRa;
	using UnityEngine;
	using UnityEngine.UI;
	using ZendaRa.StrategyGameKit;
	using System.Text;

	public class FightView : BaseView
	{
	public static FightView Instance;

	private Button pauseBtn;
	private Button moveLeftBtn;
	private Button moveRightBtn;
	/// <summary>
	/// These builders are reused for label text every frame; the capacities are only initial sizes
	/// and grow if the text is longer.
	/// </summary>
	StringBuilder energyTextText = new StringBuilder (7);
	StringBuilder endlessKillEnemyCountText = new StringBuilder (12);
	/// <summary>
	/// Field initializers run when the component is created, so the game data and localization must
	/// already be loaded. energyMax and killText are read once and never refreshed, and the float
	/// config entry is truncated to int here.
	/// </summary>
	int energyMax = (int)StrategyGameData.Instance.globalDataConfig.globalDataList [10].value;
	string killText = LTLocalization.GetText("16") + ":   ";

	[HideInInspector]
	public List<string> fightCandidateList;

	[HideInInspector]
	public List<string> fightSkillCandidateList;

	private GameObject normalObj;
	private GameObject endlessObj;
	private Text energyText;
	private Text endlessEnergyText;
	private Text endlessGoldText;
	private Text endlessDiamondText;
	private Text endlessKillEnemyCount;
	private CircleCollider2D leftMoveCollider;
	private CircleCollider2D rightMoveCollider;
	private Transform parentTran;
	private Transform skillParentTran;

	[HideInInspector]
	public List<string> combatPlayerList;
	[HideInInspector]
	public List<string> combatSkillList;

	private Image magicBlood;

	void OnEnable()
	{
		Instance = this;
		Singleton<XJEventManager>.Instance.AddListener (XJEventType.GAME_WIN, OnGameWin);
		Singleton<XJEventManager>.Instance.AddListener (XJEventType.BASE_IS_BEING_ATTACK, OnBaseAttack);		
		Singleton<XJEventManager>.Instance.AddListener (XJEventType.GAME_FAIL, OnGameFail);
		Singleton<XJEventManager>.Instance.AddListener (XJEventType.CHANGE_DIAMOND, OnDiamondChange);		
		Singleton<XJEventManager>.Instance.AddListener (XJEventType.CHANGE_GOLD, OnGoldChange);
		Singleton<XJEventManager>.Instance.AddListener (XJEventType.CHARACTER_DEAD, OnCharacterDead);
	}

	void OnDisable()
	{
		Instance = null;
		Singleton<XJEventManager>.Instance.RemoveListener (XJEventType.GAME_WIN, OnGameWin);
		Singleton<XJEventManager>.Instance.RemoveListener (XJEventType.BASE_IS_BEING_ATTACK, OnBaseAttack);		
		Singleton<XJEventManager>.Instance.RemoveListener (XJEventType.GAME_FAIL, OnGameFail);
		Singleton<XJEventManager>.Instance.RemoveListener (XJEventType.CHANGE_DIAMOND, OnDiamondChange);		
		Singleton<XJEventManager>.Instance.RemoveListener (XJEventType.CHANGE_GOLD, OnGoldChange);
		Singleton<XJEventManager>.Instance.RemoveListener (XJEventType.CHARACTER_DEAD, OnCharacterDead);
	}
	public override void InitOnce ()
		{
			parentTran = transform.Find("box_combat").transform;
		skillParentTran = transform.Find("box_skill/box").transform;
			pauseBtn = transform.Find("Button_stop").GetComponent<Button> ();
			normalObj = transform.Find("normal").gameObject;
			endlessObj = transform.Find("endless").gameObject;
		energyText =transform.Find("box_skill/magicdown/Text").GetComponent<Text>();
		endlessEnergyText =transform.Find("endless/box_energy/Text").GetComponent<Text>();
		endlessGoldText =transform.Find("endless/box_gold/Text").GetComponent<Text>();
		endlessDiamondText =transform.Find("endless/box_diamond/Text").GetComponent<Text>();
		endlessKillEnemyCount =transform.Find("endless/killEnemyCount").GetComponent<Text>();
		magicBlood =  transform.Find("box_skill/magicdown/up").GetComponent<Image>();
			pauseBtn.onClick.AddListener (new UnityEngine.Events.UnityAction (OnClickButtonPause));
		}

		void HidePauseBtn(object sender, EventArgs e){
			pauseBtn.gameObject.SetActive (false);
		}

		void OnClickButtonPause()
		{
		AudioManager.Instance.PlayTone ("UI_Click");
			Singleton<ContextManager>.Instance.Push (new PauseContext ());
		}

		public override void OnEnter (BaseContext context)
		{
			base.OnEnter (context);

		combatPlayerList = new List<string> ();
		combatSkillList = new List<string> ();

		if (StrategyGameData.Instance.currentGameMode == GameMode.Normal) {
			normalObj.SetActive (true);
			endlessObj.SetActive (false);

			// In normal mode the pause button appears only when this PlayerPrefs key exists;
			// endless mode leaves the button's state as it was.
			if(PlayerPrefs.HasKey("17001")){
				pauseBtn.gameObject.SetActive (true);
			}else{
				pauseBtn.gameObject.SetActive (false);
			}
		} else {
			normalObj.SetActive (false);
			endlessObj.SetActive (true);
		}

		string combatURL = "View/Common/combat_player";
		string combatSkillURL = "View/Common/combat_skill";
		var combatObj = Resources.Load (combatURL) as GameObject;
		var combatSkillObj = Resources.Load (combatSkillURL) as GameObject;
		fightCandidateList = StrategyGameData.Instance.fightCandidateConfig.FightCandidateList;
		fightSkillCandidateList = StrategyGameData.Instance.fightCandidateConfig.FightMagiCandidateList;
		// Each card receives only its index i, so card order follows FightCandidateList order. New
		// cards are added under parentTran without removing existing children.
		for (int i = 0; i < fightCandidateList.Count; i++) {

			var obj = GameObject.Instantiate (combatObj);
			obj.transform.SetParent (parentTran);
			obj.transform.localScale = Vector3.one;
			obj.transform.GetComponent<CombatPlayerItem> ().Init (i);
		}
		//皮肤魔法ID加入技能栏
		for (int i =0; i<fightSkillCandidateList.Count;i++)
		{
			combatSkillList.Add(fightSkillCandidateList[i]);
		}
		//初始化魔法技能
		for (int i = 0; i < combatSkillList.Count; i++) {

			var obj = GameObject.Instantiate (combatSkillObj);
			obj.transform.SetParent (skillParentTran);
			// Skill cards are scaled to 1.1 of their prefab size, while player cards keep a scale
			// of 1.
			obj.transform.localScale = Vector3.one * 1.1f;
			obj.transform.GetComponent<CombatSkillItem> ().Init (i);
		}	
		//进入战斗页面时，更新当前火焰文本
		if (StrategyGameData.Instance.currentGameMode == GameMode.Normal) {
			// This initial text uses the raw config value as the maximum. From the next LateUpdate
			// onward, the label is rebuilt with the truncated energyMax instead.
			energyText.text =  (int)FightSceneManager.Instance.CurrentEnergy + "/"+ StrategyGameData.Instance.globalDataConfig.globalDataList [10].value;
		} else {
			endlessEnergyText.text = (int)FightSceneManager.Instance.CurrentEnergy + "";
			endlessGoldText.text = DropPackManager.Instance.GetTotalGold () + "";
			endlessDiamondText.text = DropPackManager.Instance.GetTotalDiamond () + "";
			endlessKillEnemyCount.text = LTLocalization.GetText("16") + ":   " + FightSceneManager.Instance.EndlessTotalKills;
		}
		}

	public override void OnExit (BaseContext context)
		{
			base.OnExit (context);
		}

	public override void OnPause (BaseContext context)
		{
			base.OnPause (context);
		}
	public override void OnResume (BaseContext context)
		{
			base.OnResume (context);
		}

	void OnDiamondChange(object sender, EventArgs e)
	{
		endlessDiamondText.text = DropPackManager.Instance.GetTotalDiamond()+ "";
	}

	void OnGoldChange(object sender, EventArgs e)
	{
		endlessGoldText.text = DropPackManager.Instance.GetTotalGold()+ "";
	}

	void LateUpdate ()
	{
		// Clearing and refilling one builder each frame avoids concatenating fresh strings. Energy
		// is truncated, so 12.9 shows as 12.
		energyTextText.Remove (0, energyTextText.Length);
		energyTextText.Append ((int)FightSceneManager.Instance.CurrentEnergy);
		energyTextText.Append ("/");
		energyTextText.Append (energyMax);
		energyText.text = energyTextText.ToString ();
		// The endless label shows the energy alone; in normal mode its object is hidden.
		endlessEnergyText.text = (int)FightSceneManager.Instance.CurrentEnergy + "";
		// The bar uses the untruncated energy: with energy 30 and energyMax 100 the fill is 0.3.
		// The float cast keeps the division from being integer division.
		magicBlood.fillAmount = FightSceneManager.Instance.CurrentEnergy / (float)energyMax;
		// The kill label is rebuilt only on every tenth frame, so it can lag the true count by up
		// to nine frames.
		if (Time.frameCount % 10 == 0) {
			endlessKillEnemyCountText.Remove (0, endlessKillEnemyCountText.Length);
			endlessKillEnemyCountText.Append (killText);
			endlessKillEnemyCountText.Append (FightSceneManager.Instance.EndlessTotalKills);
			endlessKillEnemyCount.text = endlessKillEnemyCountText.ToString ();
		}
	}

	void OnCharacterDead(object sender, EventArgs e)
	{
	}

	void OnGameWin(object sender, EventArgs e)
	{
		// A win opens the win screen only in normal mode; in endless mode this handler does
		// nothing.
		if (StrategyGameData.Instance.currentGameMode == GameMode.Normal) {
			Singleton<ContextManager>.Instance.Push (new WinContext());
		}
	}

	void OnBaseAttack(object sender, EventArgs e)
	{
	}

	void OnGameFail(object sender, EventArgs e)
	{
		// Failure leads to the defeat screen in normal mode and to the stats screen in endless
		// mode.
		if (StrategyGameData.Instance.currentGameMode == GameMode.Normal) {
			Singleton<ContextManager>.Instance.Push (new FailContext());
		} else {
			Singleton<ContextManager>.Instance.Push (new StatsContext());
		}
	}
}
