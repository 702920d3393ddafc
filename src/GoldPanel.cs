/*
 * Animates a gold counter from the old to the new amount and shows the difference as a HUD tip.
 * Init sets the baseline, and Play starts a run and resets the clock. Update eases the shown
 * number for 0.5 s, then shows the profile's gold and hides the tip after 0.7 s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using Debug = ZendaRa.Debug;

public class GoldPanel : MonoBehaviour
{
    public Text goldText;
    public HUDText tip;
    public Animator goldAnimator;
    private float oldGold;
    private float newGold;
    private int oldGoldInt;
    private int newGoldInt;
    private float time;
    private bool play;
    private int change;
    private float delta;

    public void Play(int oldGold, int newGold)
    {
        this.oldGold = oldGold;
        this.newGold = newGold;
        oldGoldInt = oldGold;
        change = newGold - oldGold;
        delta = 0f;
        tip.gameObject.SetActive(true);
        if (newGold > oldGold)
        {
            // Font 0 for both signs, animation 0 for a gain and 1 for a loss; singleton true
            // clears earlier tips first.
            tip.Add("+" + (newGold - oldGold), 0, 0, 3f, true);
        }
        else
        {
            tip.Add("-" + (oldGold - newGold), 0, 1, 3f, true);
        }

        goldAnimator.Play("BeBig");
        time = 0f;
        play = true;
    }

    void Awake()
    {
        tip.gameObject.SetActive(false);
    }

    public void Init()
    {
        newGoldInt = StrategyGameData.Instance.profile.Gold;
        newGold = newGoldInt * 1.0f;
        oldGold = newGold;
        goldText.text = StrategyGameData.Instance.profile.Gold + string.Empty;
    }

    void Update()
    {
        // Advances even when idle; Play resets it to 0 at the start of each run.
        time += Time.deltaTime;
        if (play)
        {
            if (time > 0.5f)
            {
                oldGold = newGold;
                oldGoldInt = StrategyGameData.Instance.profile.Gold;
                goldText.text = oldGoldInt + string.Empty;
                // Runs each frame from 0.5 s on; the play ends when the tip is hidden after 0.7 s.
                if (time > 0.7f)
                {
                    tip.gameObject.SetActive(false);
                    play = false;
                }
            }
            else
            {
                if (StrategyGameData.Instance.profile.Gold < 999999)
                {
                    // Moves 10% of the remaining gap each frame, so the speed depends on frame
                    // rate. For example, 100 to 200 shows 110, 119, 127 and so on.
                    oldGold = Mathf.Lerp(oldGold, newGold, 0.1f);
                    oldGoldInt = (int) (oldGold);
                    goldText.text = oldGoldInt + string.Empty;
                    tip.gameObject.SetActive(true);
                }
                else
                {
                    // Adds change spread over 0.5 s at the current frame rate, e.g. 1000 gold at 60
                    // fps adds about 33 per frame.
                    delta += change / (0.5f / Time.deltaTime);
                    // Counts up from the profile's gold minus change, so the profile must already
                    // hold the new amount. For example, 1,000,500 with change 1000 starts near
                    // 999,500.
                    oldGoldInt = (int) (StrategyGameData.Instance.profile.Gold - change + delta);
                    goldText.text = oldGoldInt + string.Empty;
                    tip.gameObject.SetActive(true);
                }
            }
        }
    }
}
