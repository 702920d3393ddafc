/*
 * Runs one skill button in combat. Init resolves the skill's attack data from FightView's skill
 * list and sets its icon and energy cost, and the getters read preview and targeting values from
 * the attack config by the skill's id. Each frame, Update greys the button, icon and cost when
 * energy is below the cost or skill release is off, and restores them otherwise. On a press, the
 * same test picks the sound and sets currentEnergyEnough.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

public class CombatSkillItem : MonoBehaviour, IPointerDownHandler
{
    private Text mpConsumeText;
    private Button combatPlayerBtn;
    private Image playerIcon;
    private int index;
    private AttackData attackData;

    private Color originalMpConsumeColor;
    /// <summary>
    /// Dark grey tint for the disabled look. The original tint is plain white, which leaves the
    /// sprite colours unchanged.
    /// </summary>
    private Color combatPlayerBtnChangeColor = new Color(0.19607843f,0.19607843f,0.19607843f);
    private Color combatPlayerBtnOriginalColor = new Color(1,1,1);
    private List<string> combatSkillList;
    private List<AttackData> attackDataList;

    /// <summary>
    /// Holds the outcome of the latest press only; it does not change when energy changes later.
    /// </summary>
    public bool currentEnergyEnough;
    public void Init(int index)
    {
        mpConsumeText = transform.Find("Image/Text").GetComponent<Text>();
        combatPlayerBtn = transform.Find("button_player").GetComponent<Button>();
        playerIcon = transform.Find("icon").GetComponent<Image>();
        originalMpConsumeColor = mpConsumeText.color;
        attackDataList = StrategyGameData.Instance.attackDataConfig.attackDataList;
        combatSkillList = FightView.Instance.combatSkillList;
        attackData = StrategyGameData.Instance.attackDataConfig.attackDataDictionary[combatSkillList[index]];
        // Icons are picked by position, so skillIcons must follow the order of attackDataList.
        for (int i = 0; i < attackDataList.Count; i++)
        {
            if (attackDataList[i].id == combatSkillList[index])
            {
                playerIcon.sprite = WiardGameData.Instance.UISpriteArray.skillIcons[i];
            }
        }
        mpConsumeText.text = attackData.energyConsume + string.Empty;
    }

    public string GetSkillId()
    {
        return attackData.id;
    }

    public AttackType GetSkillAttackType()
    {
        return StrategyGameData.Instance.attackDataConfig.attackDataDictionary[attackData.id].attackType;
    }

    public AttackTeamType GetSkillAttackTeamType()
    {
        // The team type comes from the damage box of the skill's first segment: segments "a|b"
        // looks up "a" in damageBoxDataDictionary. A segment id missing from that dictionary
        // throws KeyNotFoundException.
        return StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary[StrategyGameData.Instance.attackDataConfig.attackDataDictionary[attackData.id].segments.Split('|')[0]].attackTeamType;
    }

    public Vector2 GetSkillOffset()
    {
        return StrategyGameData.Instance.attackDataConfig.attackDataDictionary[attackData.id].previewOffset;
    }

    public Vector2 GetSkillColliderOffset()
    {
        return StrategyGameData.Instance.attackDataConfig.attackDataDictionary[attackData.id].previewColliderOffset;
    }

    public Vector2 GetSkillColliderSize()
    {
        return StrategyGameData.Instance.attackDataConfig.attackDataDictionary[attackData.id].previewColliderSize;
    }

    public float GetSkillColliderAngle()
    {
        return StrategyGameData.Instance.attackDataConfig.attackDataDictionary[attackData.id].previewColliderAngle;
    }
    
    private void Update()
    {
        //如果当前蓝量是足够释放衍生技能的，改变衍生技能按钮颜色
        if (FightSceneManager.Instance.CurrentEnergy >= attackData.energyConsume && SceneController.Instance.isSkillRelease)
        {
            combatPlayerBtn.image.color = combatPlayerBtnOriginalColor;
            playerIcon.color = combatPlayerBtnOriginalColor;
            mpConsumeText.color = originalMpConsumeColor;
        }
        else
        {
            combatPlayerBtn.image.color = combatPlayerBtnChangeColor;
            playerIcon.color = combatPlayerBtnChangeColor;
            mpConsumeText.color = Color.red;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Uses the same test as Update, so a press succeeds exactly when the button shows its
        // normal colours; change both together.
        if (FightSceneManager.Instance.CurrentEnergy >= attackData.energyConsume && SceneController.Instance.isSkillRelease)
        {
            ZendaRa.AudioManager.Instance.PlayTone("dianji");
            currentEnergyEnough = true;
        }
        else
        {
            currentEnergyEnough = false;
            ZendaRa.AudioManager.Instance.PlayTone("bunengdian");
        }
    }
}
