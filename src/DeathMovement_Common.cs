/*
 * Handles a character entering death. It hides the health bar, the shadow, the first CrazyPoint
 * child and, in Endless mode, any visible gold or diamond effect, then calls OnDead and plays a
 * death sound. It then plays the configured death effect or animation and starts recycling.
 * Afterwards it retags Body colliders and pauses the camera for the leader player.
 */
using ZendaRa;
using ZendaRa.StrategyGameKit;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class DeathMovement_Common : DeathMovement {
	/// <summary>
	/// 气血条.
	/// </summary>
	private Transform bloodBar;
	private Transform bloodText;

	/// <summary>
	/// Initializes a new instance of the <see cref="DeathMovement_Common"/> class.
	/// </summary>
	public DeathMovement_Common() {

	}

	public override AnimationState AnimationState {
		get {
			return base.AnimationState;
		}
	}

	public override void Reset() {
		base.Reset ();
	}
	public override Movement Init (Character character)
	{
		// Transform.Find returns null when the path is missing, and GainingControl checks for that
		// before hiding the bar.
		bloodBar = this.transform.Find ("Canvas/blooddown");
		bloodText = this.transform.Find ("Canvas/BloodText");
		return base.Init (character);
	}

	public override void GainingControl ()
	{
		base.GainingControl ();
		if (bloodBar != null) {
			bloodBar.gameObject.SetActive (false);
		}
		if(character.Shadow!= null) {
			character.Shadow.enabled=false;
		}

		if(character.CrazyPoint.childCount>0) {
			character.CrazyPoint.GetChild(0).gameObject.SetActive(false);
		}
		
		if(StrategyGameData.Instance.currentGameMode==GameMode.Endless) {
			if(character.GoldAnim!=null && character.GoldAnim.activeSelf) {
				character.GoldAnim.SetActive(false);
			}
			if(character.DiamondAnim!=null && character.DiamondAnim.activeSelf) {
				character.DiamondAnim.SetActive(false);
			}
		}
		character.OnDead ();
		if(character.TeamType==TeamType.Player) {
			AudioManager.Instance.PlayTone (character.CharacterData.deathTone);
		} else {
			if(character.IsBase) {
				AudioManager.Instance.PlayTone (character.CharacterData.deathTone);
			}
			else {
				// Characters that are neither players nor bases take their death sound from the
				// config entry for NPCData.characterId. The dictionary indexer throws if that id
				// has no entry.
				AudioManager.Instance.PlayTone (StrategyGameData.Instance.characterDataConfig.
				characterDataDictionary[character.NPCData.characterId].deathTone);
			}
		}
		switch (character.CharacterData.deathType) {
		case DeathType.ParticleAndAnimation: //死亡如果有特效的都合成在播放特效

			GameObject go = ParticleManager.Instance.PlayEffect (character.CharacterData.DeathAction, character.AimPoint, null, 1);
			if (go.GetComponent<DeathPartcileSelector> () != null)
				go.GetComponent<DeathPartcileSelector> ().SetTeamType (character.TeamType);
			// The particle case and the pure-animation case differ only in the spawned effect.
			// Both hide colliders and wait for the death animation before recycling.
			character.ColliderController.HideAllColliders ();
			StartCoroutine (animationBridge.RecycleAfterDeathAnimationComplete ());
			break;
		case DeathType.PureAnimation: //死亡只有动画的
			character.ColliderController.HideAllColliders ();
			StartCoroutine (animationBridge.RecycleAfterDeathAnimationComplete ());
			break;
		case DeathType.RagDoll:// 暂时没有用到布娃娃
			// The RagDoll case only logs, so it hides no colliders and starts no recycle
			// coroutine.
			Debug.LogError ("Ragdoll?");
			break;
		}
		Collider2D[] cols = this.transform.GetComponentsInChildren<Collider2D> ();
		for (int i = 0; i < cols.Length; i++) {
			// After the rename, anything that matches colliders by the Body tag no longer finds
			// this character.
			if (cols [i].tag.Equals ("Body")) {
				cols[i].tag="Body_NoUse";
			}
		}
		if (character.IsLeaderPlayer) {
			CameraMove.Instance.PauseMove();
		}
	}

	public override bool LosingControl ()
	{
		return base.LosingControl ();
	}

	public override bool DoMove ()
	{
		return base.DoMove ();
	}
}
