/*
 * Writes a per-frame debug readout for the parent Character into this Text: blood, state, movement
 * type, the first two attacks and SkillIndex. The public counters and SkillIndex are only
 * displayed here. The text is cleared when FightSceneManager's debug flag or this item's showLog
 * is off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

/// <summary>
/// 调试信息
/// </summary>
public class DebugLog : MonoBehaviour
{
    private Text text;
    private Character character;
    private string log;
    public int warningNum;
    public int attack1Num;
    public int attack2Num;
    public Character MinDistanceCharacter1;
    public Character MinDistanceCharacter2;
    public int SkillIndex;
    private Dictionary<string, AttackData> attackDataDictionary;
    public bool showLog = true;

    private void Start()
    {
        character = GetComponentInParent<Character>();
        text = GetComponent<Text>();
        // Forces the log on at start, overriding any value set in the inspector.
        showLog = true;
        attackDataDictionary = StrategyGameData.Instance.attackDataConfig.attackDataDictionary;
    }

    private void Update()
    {
        if (!FightSceneManager.Instance.ShowDebugLog || !showLog)
        {
            text.text = string.Empty;
            return;
        }

        log = string.Empty;

        log += "<size=26><color=red>❤️</color></size>:" + character.Blood + "/" + character.MaxBlood + "\n";
        log += "State: " + character.State + "\n";
        // Shows the movement class name up to its first underscore; a type named Run_Movement
        // shows Run.
        log += "" + character.CurrentMovement.GetType().Name.Split('_')[0] + "\n";

        if (character.CharacterData.attackId_1 != null)
        {
            if (attackDataDictionary[character.CharacterData.attackId_1].attackType == AttackType.PassiveAttack)
            {
                log += "<color=#ff3077>ATK1 PassiveAttack</color>\n";
            }
            else
            {
                log += "ATK1 Count: " + attack1Num + "  CD:" + "<color=red>" +
                       character.Attacks.AttackList[0].CurrentCD.ToString("F1") + "</color>\n";
            }
        }

        // A second attack id of "-1" counts as no attack. Its CD is read from AttackList[1], so
        // the list needs a second entry whenever this id is set.
        if (character.CharacterData.attackId_2 != null && !character.CharacterData.attackId_2.Equals("-1"))
        {
            if (attackDataDictionary[character.CharacterData.attackId_2].attackType == AttackType.PassiveAttack)
            {
                log += "<color=#ff3077>ATK2 PassiveAttack</color>\n";
            }
            else
            {
                log += "ATK2 Count: " + attack2Num + "  CD:" + "<color=red>" +
                       character.Attacks.AttackList[1].CurrentCD.ToString("F1") + "</color>\n";
            }
        }

        log += SkillIndex + "\n";

        text.text = log;
    }
}
