/*
 * Builds the home scene. Awake registers the static Instance and clears the resource pool, and
 * Start runs Init. Init spawns the background canvas and the character scroll, initialises the
 * context and UI managers, clears the pool again and pushes the main-menu context one frame later.
 * Home music plays while the component is enabled, and OnDestroy clears Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa {
	
	public class HomeSceneManager : MonoBehaviour {
		/// <summary>
		/// 主场景管理类核心单例
		/// </summary>
		public static HomeSceneManager Instance=null;
		/// <summary>
		/// 进入主场景的模式 加载进入或者跳转进入
		/// </summary>
		public static EnterHomeSceneMode enterHomeSceneMode=EnterHomeSceneMode.LodingEnter;
		/// <summary>
		/// 是否是加载时候点击的返回按键
		/// </summary>
		public static bool isLodingClickEsc = false;

		void Awake() {
			Instance = this;
			ResourceManager.Instance.ClearPool ();
		}
		void LoadEventSuccess(LoadEvenetType obj) {
			
			// A READ_PROFILE_COMPLETE load event runs Init again, while NETWORK_TIMEOUT does
			// nothing.
			if (obj == LoadEvenetType.READ_PROFILE_COMPLETE) {
				Init ();
			}
			else if (obj == LoadEvenetType.NETWORK_TIMEOUT) {
			}
		}
		void OnDestroy()
		{
			Instance = null;
		}

		void Start () {
			Init ();
		}

		/// <summary>
		/// 初始化
		/// </summary>
		public void Init() {
			GenerateBackGround();
			AddCharacterSelectObject ();
			ContextManager.Instance.Init ();
			UIManager.Instance.Init ();
			ResourceManager.Instance.ClearPool ();
			StartCoroutine (PushHomeScene());

	
	}

		private IEnumerator PushHomeScene() {
			// Waiting one frame means the main-menu context is pushed after Init has returned, not
			// during it.
			yield return null;

			ContextManager.Instance.Push (new HomeSceneMainMenuContext ());

		}
		void OnEnable() {
		
			AudioManager.Instance.PlayMusic ("homebg");
		}

		void OnDisable() {
			AudioManager.Instance.StopMusic();
		}
		/// <summary>
		/// Adds the character select object.
		/// </summary>
		private void AddCharacterSelectObject () {
			GameObject go = Instantiate (Resources.Load ("Prefab/HomeScene/PlayerScroll") as GameObject);
			go.transform.localPosition = new Vector3 (0, -1, 0);
			go.transform.localScale = Vector3.one;
		}
		
		/// <summary>
		/// Generates the back ground.
		/// </summary>
		private void GenerateBackGround () {
			GameObject go = Instantiate (Resources.Load ("Prefab/HomeScene/bg") as GameObject);
			go.transform.localPosition = new Vector3 (0f, 0f, 0f);
			go.transform.localScale = Vector3.one;
			// The canvas renders through Camera.main on the Background sorting layer instead of as
			// a screen overlay.
			go.GetComponent<Canvas> ().renderMode = RenderMode.ScreenSpaceCamera;
			go.GetComponent<Canvas> ().worldCamera = Camera.main;
			go.GetComponent<Canvas> ().sortingLayerName = "Background";
		}
		
	}
}
