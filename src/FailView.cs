	/*
	 * Shows the defeat screen. InitOnce caches the title, the three labelled buttons and the title
	 * image, wires the buttons, and fills every label from localization keys. OnEnter pauses game
	 * time through TimeManager. Each button handler plays a click, requests a scene load and then
	 * unpauses, so time stays paused while the screen waits for a choice. Three buttons go to the
	 * home scene and differ only in the entry mode they set on HomeSceneManager; the refight
	 * button reloads the fight scene.
	 */
	using ZendaRa;
	using ZendaRa.StrategyGameKit;
	using UnityEngine;
	using UnityEngine.UI;

	public class FailView : BaseView
	{
		private Text titleText;
		private Text upgradePlayerText;
		private Text switchPlayerText;
		private Text refightText;
		private Text confirmText;
		private Button buttonUpgradePlayer;
		private Button buttonSwitchPlayer;
		private Button buttonQuit;
		private Button buttonRefight;
		private GameObject titleImg;

		public override void InitOnce ()
		{
			base.InitOnce ();
			titleText = transform.Find ("FailViewBG/box_title/title").GetComponent<Text> ();
			titleImg = transform.Find ("FailViewBG/box_title/Image").gameObject;
			upgradePlayerText = transform.Find ("FailViewBG/ButtonUpgrade/Text").GetComponent<Text> ();
			switchPlayerText = transform.Find ("FailViewBG/ButtonSwitchPlayer/Text").GetComponent<Text> ();
			refightText = transform.Find ("ButtonRefight/Text").GetComponent<Text> ();
			confirmText = transform.Find ("ButtonQuit/Text").GetComponent<Text> ();
			buttonUpgradePlayer = transform.Find ("FailViewBG/ButtonUpgrade").GetComponent<Button> ();
			buttonSwitchPlayer = transform.Find ("FailViewBG/ButtonSwitchPlayer").GetComponent<Button> ();
			buttonQuit = transform.Find ("ButtonQuit").GetComponent<Button> ();
			buttonRefight = transform.Find ("ButtonRefight").GetComponent<Button> ();
			buttonUpgradePlayer.onClick.AddListener (new UnityEngine.Events.UnityAction (OnClickButtonUpgrade));
			buttonSwitchPlayer.onClick.AddListener (new UnityEngine.Events.UnityAction (OnClickButtonSwitchPlayer));
			buttonQuit.onClick.AddListener (new UnityEngine.Events.UnityAction (OnClickButtonQuit));
			buttonRefight.onClick.AddListener (new UnityEngine.Events.UnityAction (OnClickButtonRefight));
			// The defeat tone is played here in InitOnce rather than in OnEnter, so it belongs to
			// setup and not to each entry.
			AudioManager.Instance.PlayTone ("shibai");
			// English shows the title image and hides the text label; every other language shows
			// the text instead. The text is still assigned below in both cases.
			switch (LTLocalization.LanguageType) {
			case LanguageType.English:
				titleImg.SetActive(true);
				titleText.gameObject.SetActive (false);
				break;
			default:
				titleImg.SetActive(false);
				titleText.gameObject.SetActive (true);
				break;
			}


			titleText.text = LTLocalization.GetText ("23");
			upgradePlayerText.text = LTLocalization.GetText ("24");
			switchPlayerText.text = LTLocalization.GetText ("25");
			refightText.text = LTLocalization.GetText ("26");
			confirmText.text = LTLocalization.GetText ("1018");
		}

		public override void OnEnter (BaseContext context)
		{
			base.OnEnter (context);
			// Time is paused here and is only released by the button handlers below; OnExit does
			// not unpause.
			TimeManager.Instance.Pause (true);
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

		void OnClickButtonUpgrade()
		{
			AudioManager.Instance.PlayTone ("UI_Click");
			SMSceneManager.Instance.LoadScreen (SceneType.HOMESCENE);
			// This sets the home-scene entry mode; the switch and quit handlers differ from this
			// one only in the mode value.
			HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.HomeView_Character;
			TimeManager.Instance.UnPause (true);
		}

		void OnClickButtonSwitchPlayer()
		{
			AudioManager.Instance.PlayTone ("UI_Click");
			SMSceneManager.Instance.LoadScreen (SceneType.HOMESCENE);
			HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.HomeView;
			TimeManager.Instance.UnPause (true);
		}

		void OnClickButtonQuit()
		{
			AudioManager.Instance.PlayTone ("UI_Click");
			SMSceneManager.Instance.LoadScreen (SceneType.HOMESCENE);
			HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.HomeView_Map;
			TimeManager.Instance.UnPause (true);
		}

		void OnClickButtonRefight()
		{
			AudioManager.Instance.PlayTone ("UI_Click");
			// Refight loads the fight scene directly and leaves the home entry mode untouched.
			SMSceneManager.Instance.LoadScreen (SceneType.FIGHTSCENE);
			TimeManager.Instance.UnPause (true);
		}
	}
