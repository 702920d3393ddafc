/*
 * On Init, spawns one unit from character data "999" beside the goal character, on the goal's
 * team.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class Buff_CallSkeleton : Buff
{
    public override void Init(BuffInfo buffInfo, Character character_causer, Character character_goal)
    {
        base.Init(buffInfo, character_causer, character_goal);

        Vector3 bornPosition;
        // The spawn point is one unit along x in front of the goal: to the left when
        // FacingDirection is -1, to the right for any other value.
        if (character_goal.FacingDirection == -1)
        {
            bornPosition = new Vector3(character_goal.transform.position.x - 1, character_goal.transform.position.y, 0);
        }
        else
        {
            bornPosition = new Vector3(character_goal.transform.position.x + 1, character_goal.transform.position.y, 0);
        }
        if (character_goal.TeamType == TeamType.Opponent)
        {
            // Opponent spawns take NPC settings keyed by "999" plus the two characters starting at
            // index 3 of the goal's NPC id, so an id of 12345 gives 99945; shorter ids make
            // Substring throw. Teams other than Player and Opponent spawn nothing.
            NPCData bornConfig = StrategyGameData.Instance.npcConfig.npcDataDictionary["999" + character_goal.NPCData.Id.Substring(3, 2)];
            CharacterLoader.Instance.GenerateOneUnit(StrategyGameData.Instance.characterDataConfig.characterDataDictionary["999"], character_goal.TeamType, new BornConfig(bornPosition), bornConfig);
        }
        if (character_goal.TeamType == TeamType.Player)
        {
            CharacterLoader.Instance.GenerateOneUnit(StrategyGameData.Instance.characterDataConfig.characterDataDictionary["999"], character_goal.TeamType, new BornConfig(bornPosition), null);
        }
    }
}
