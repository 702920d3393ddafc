using System;
using System.Collections.Generic;

/// <summary>
/// 关卡数据
/// </summary>
[Serializable]
public class StageData
{
    /// <summary>
    /// 关卡ID, an id starting with "9" is an endless stage
    /// </summary>
    public string id;
    /// <summary>
    /// 下一关ID, "-1" for the last stage
    /// </summary>
    public string nextStageId;
    /// <summary>
    /// 通关金币奖励
    /// </summary>
    public int goldAward;
    /// <summary>
    /// 敌方基地血量
    /// </summary>
    public float statueHp;
    /// <summary>
    /// 关卡预览的敌人角色ID
    /// </summary>
    public List<string> stagePreviewList;
    /// <summary>
    /// 开局出兵, NPC ids in order
    /// </summary>
    public List<CharacterUnit> opponentunitList_Init;
    /// <summary>
    /// 循环出兵, NPC ids repeated after the opening wave
    /// </summary>
    public List<CharacterUnit> opponentunitList_Loop;
}
