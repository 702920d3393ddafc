/*
 * On start, chooses whether the CanvasScaler matches width or height by comparing the screen's
 * aspect ratio with a 1370x768 design.
 */
using UnityEngine.UI;
using UnityEngine;
public class ScreenAdaptation : MonoBehaviour
{
	void Start()
	{
		float designScreenWidth = 1370;
		float designScreenHeight = 768;
		float screenCurWidth = 0;
		float screenCurHeight = 0;
		float negativeRatio = 0;
		screenCurWidth = UnityEngine.Screen.width;
		screenCurHeight = UnityEngine.Screen.height;
		float designScreenRatio = designScreenWidth / designScreenHeight;
		float screenCurRatio = screenCurWidth / screenCurHeight;
		// Narrower screens match width. For example, 1920x1080 gives 1.778, which is below
		// 1370/768 ≈ 1.784, so width (0) is used.
		if (screenCurRatio < designScreenRatio)
		{
			negativeRatio = designScreenRatio / screenCurRatio;
		}
		CanvasScaler scaler = transform.GetComponent<CanvasScaler> ();
		if (negativeRatio == 0)
		{
			scaler.matchWidthOrHeight = 1;
		}
		else
		{
			scaler.matchWidthOrHeight = 0;
		}
	}
}
