/*
 * Drives a health bar and floating damage or heal numbers. Init fills the bar and takes the
 * character's MaxBlood as the previous value. Each ChangeBlood call stores the new values and,
 * after an optional delay, shows the change from the previous value and resizes the bar.
 */
using UnityEngine;
using System.Collections;
using ZendaRa.StrategyGameKit;
using UnityEngine.UI;
using System.Collections.Generic;
/// <summary>
/// 血条
/// </summary>
public class BloodPanel : MonoBehaviour {
	public HUDText hudText;
    public Image bloodBar;
    private float lastTimeBlood;
    private float currentBlood;
    private Character character;
	
	private float bloodMax;
	
    private float lerp_fillAmount;
	
    public void ChangeBlood(float currentBlood,float bloodMax,float delayTime = 0) {
        this.currentBlood = currentBlood;
		this.bloodMax = bloodMax;

		StartCoroutine (ShowChangeBloodUI(delayTime));
    }

	private IEnumerator ShowChangeBloodUI (float delayTime){
		yield return Yielders.GetWaitForSeconds(delayTime);
		
		// Example: with MaxBlood 100, a first change to 70 shows "-30" and sets the fill to 0.7.
		if (currentBlood < lastTimeBlood) {
			hudText.Add("-" +((int)(lastTimeBlood - currentBlood)), 0, 0, 3.0f);
		} else {
			// Gains of 1 or less show no number, but lastTimeBlood still moves. For example, 70 to
			// 70.8 shows nothing, and then 70.8 to 72 shows "+1" because the cast truncates 1.2.
			if(currentBlood - lastTimeBlood > 1) {
				hudText.Add ("+" +((int)(currentBlood - lastTimeBlood)), 1, 0, 3.0f);
			}
		}
		
		lastTimeBlood = currentBlood;
		
		bloodBar.fillAmount = currentBlood/bloodMax;
	}
	
    private void OnEnable()
    {
    }
    void OnDisable()
    {
    }


	public void Init(Character character, float currentBlood, float bloodMax)
    {
        this.currentBlood = currentBlood;
        this.bloodMax = bloodMax;
        this.lastTimeBlood = character.MaxBlood;
		bloodBar.fillAmount = 1;
        this.character = character;
    }
}
