using DG.Tweening;
using UnityEngine;
using ZendaRa;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 摄像机抖动
/// </summary>
public class CameraShake : MonoBehaviour
{
    private float cameraShakeAmplitude;
    private float cameraShakeTime;
    DOTweenAnimation dta;    //抖动的效果

    private void OnEnable()
    {
        //事件监听
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.CAMERA_SHAKE, OnCameraShake);
    }

    private void OnDisable()
    {
        //移除事件监听
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.CAMERA_SHAKE, OnCameraShake);
    }

    private void Start()
    {
        dta = GetComponent<DOTweenAnimation>();
    }
    /// <summary>
    /// Throws if the event args are not CameraShakeEventArgs or if DamageBoxId is not in
    /// damageBoxDataDictionary.
    /// </summary>
    private void OnCameraShake(object sender, System.EventArgs e)
    {
        CameraShakeEventArgs zhendong = (CameraShakeEventArgs)e;
        cameraShakeAmplitude = StrategyGameData.Instance.attackDataConfig
            .damageBoxDataDictionary[zhendong.DamageBoxId].shockScreenAmplitude;
        cameraShakeTime = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[zhendong.DamageBoxId].shockScreenTime;

        // Vibrato 10, randomness 90, no snapping, fade out. The same amplitude applies on all
        // three axes, e.g. amplitude 0.2 gives a shake strength of 0.2 on each. A shake still
        // running is completed first, so the new one starts from the rest position.
        transform.DOKill(true);
        transform.DOShakePosition(cameraShakeTime, Vector3.one * cameraShakeAmplitude, 10, 90f, false, true);
    }

}
