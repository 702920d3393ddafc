/*
 * Holds one character's configured stats plus three saved fields (level, unlock and team
 * membership) that persist to a protobuf file. Setting Level, Unlock or InTeam stores the value
 * and immediately rewrites the whole file with all three fields. SetUnlock and SetInTeam change a
 * field without writing. Init hands Initialize a name built from the type and Id. ReadFromProtobuf
 * restores Id and the three fields from the file, and WriteToProtobuf serializes them back. Clone
 * copies the configuration into a new object with "(Clone)" appended to its id and name.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ZendaRa;

/// <summary>
/// 角色数据
/// </summary>
[Serializable]
public class CharacterData : ZendaRaObject
{
    /// <summary>
    /// ID
    /// </summary>
    public string Id;
    /// <summary>
    /// 名称
    /// </summary>
    public string name;
    /// <summary>
    /// 描述
    /// </summary>
    public string describe;
    /// <summary>
    /// 数量，玩家的话表示一次性生成多少个角色
    /// </summary>
    public int count;
    /// <summary>
    /// 生成间隔，玩家的话表示一次性生成count个角色时，出生之间的间隔时间
    /// </summary>
    public float bornGap;
    /// <summary>
    /// 角色类型
    /// </summary>
    public CharacterType selfType;
    /// <summary>
    /// 目标类型
    /// </summary>
    public AttackTargetType targetType;
    /// <summary>
    /// 目标类型（中文显示用）
    /// </summary>
    [Header("攻击目标类型(显示用): ")]
    public string attackTargetType;
    /// <summary>
    /// 攻击力
    /// </summary>
    public float attack;
    /// <summary>
    /// 防御力
    /// </summary>
    public float defence;
    /// <summary>
    /// 血量
    /// </summary>
    public float hp;
    /// <summary>
    /// 前进速度
    /// </summary>
    public float speed_forward;
    /// <summary>
    /// 后退速度
    /// </summary>
    public float speed_back;
    /// <summary>
    /// 预警距离
    /// </summary>
    public float warningDistance;
    /// <summary>
    /// 预警速度
    /// </summary>
    public float speed_warning;
    /// <summary>
    /// 预警动画
    /// </summary>
    public string warningAnim;
    /// <summary>
    /// 攻击距离1
    /// </summary>
    public float attackDistance_1;
    /// <summary>
    /// 攻击距离2
    /// </summary>
    public float attackDistance_2;
    /// <summary>
    /// 角色动画表现资源名称
    /// </summary>
    public string resourceFileName;
    /// <summary>
    /// 升级的角色ID
    /// </summary>
    public string growUpId;
    /// <summary>
    /// 攻击ID_1
    /// </summary>
    public string attackId_1;
    /// <summary>
    /// 攻击动画1
    /// </summary>
    public string attackAnim_1;
    /// <summary>
    /// 攻击ID_2
    /// </summary>
    public string attackId_2;
    /// <summary>
    /// 攻击动画2
    /// </summary>
    public string attackAnim_2;
    /// <summary>
    /// 攻击CD
    /// </summary>
    public float CDTime;
    /// <summary>
    /// AI行为Id
    /// </summary>
    public string AIBehaviorId;
    /// <summary>
    /// 死亡类型
    /// </summary>
    public DeathType deathType;
    /// <summary>
    /// 质量
    /// </summary>
    public int Mass;

    /// <summary>
    /// 死亡表现
    /// </summary>
    public ParticleType DeathAction;

    /// <summary>
    /// 敌人死亡音效
    /// </summary>
    public string deathTone;

    /// <summary>
    /// 成长数据
    /// </summary>
    public List<CharacterGrowData> growList;

    #region 系统自动添加的变量
    
    /// <summary>
    /// These private backing fields are serialized by Unity. Change them through the properties
    /// below whenever the save file must follow.
    /// </summary>
    [SerializeField]
    private int level;

    [SerializeField]
    private bool unlock;

    [SerializeField]
    private bool inTeam;

    /// <summary>
    /// Each setter writes the whole save file, so setting all three properties in a row writes it
    /// three times.
    /// </summary>
    public int Level { get => level; set { level = value; WriteToProtobuf(); } }
    public bool Unlock { get => unlock; set { unlock = value; WriteToProtobuf(); } }
    public bool InTeam { get => inTeam; set { inTeam = value; WriteToProtobuf(); } }

    /// <summary>
    /// Changes the field without touching the save file. A later property set or a WriteToProtobuf
    /// call stores it.
    /// </summary>
    public void SetUnlock(bool unlock)
    {
        this.unlock = unlock;
    }

    public void SetInTeam(bool inTeam)
    {
        this.inTeam = inTeam;
    }

    #endregion

    /// <summary>
    /// 是否要在主界面中上仙列表展示
    /// </summary>
    public bool isMianViewDisplay;

    /// <summary>
    /// 主界面展示时的排列相对顺序(对于同行的对象，越小越优先向前排列，为空时以row行为准,低行优先)
    /// </summary>
    public int MainViewSortId;

    /// <summary>
    /// 克隆出一个新的角色数据
    /// </summary>
    /// <returns></returns>
    public CharacterData Clone()
    {
        // growList is assigned by reference and not copied, so changes to the clone's grow entries
        // also appear in the original.
        CharacterData data = new CharacterData();
        // The suffix keeps the clone's Init name apart from the original's. For example, hero01
        // gives CharacterData_hero01(Clone) instead of CharacterData_hero01.
        data.Id = Id + "(Clone)";
        data.AIBehaviorId = AIBehaviorId;
        data.attack = attack;
        data.attackAnim_1 = attackAnim_1;
        data.attackAnim_2 = attackAnim_2;
        data.attackDistance_1 = attackDistance_1;
        data.attackDistance_2 = attackDistance_2;
        data.attackId_1 = attackId_1;
        data.attackId_2 = attackId_2;
        data.attackTargetType = attackTargetType;
        data.targetType = targetType;
        data.bornGap = bornGap;
        data.count = count;
        data.deathType = deathType;
        data.DeathAction = DeathAction;
        data.deathTone = deathTone;
        data.defence = defence;
        data.describe = describe;
        data.diamondNeed = diamondNeed;
        data.goldNeed = goldNeed;
        data.growList = growList;
        data.growUpId = growUpId;
        data.hp = hp;
        data.isMianViewDisplay = isMianViewDisplay;
        data.level = level;
        data.MainViewSortId = MainViewSortId;
        data.Mass = Mass;
        data.CDTime = CDTime;
        data.name = name + "(Clone)";
        data.objectType = objectType;
        data.privateAds = privateAds;
        data.resourceFileName = resourceFileName;
        data.selfType = selfType;
        data.speed_back = speed_back;
        data.speed_forward = speed_forward;
        data.speed_warning = speed_warning;
        data.targetType = targetType;
        data.unlock = unlock;
        data.warningAnim = warningAnim;
        data.warningDistance = warningDistance;
        data.inTeam = inTeam;
        return data;
    }



    #region 存档数据
    public override void Init()
    {
        // Example: an Id of hero01 gives the name CharacterData_hero01.
        this.Initialize(GetType().Name + "_" + Id);
    }

    public override void ReadFromProtobuf()
    {
        // File.ReadAllBytes throws if the file is missing, and ParseFrom throws on malformed
        // bytes.
        var arr = File.ReadAllBytes(protobufFilePath);
        var characterDataProtobuf = CharacterDataProtobuf.Parser.ParseFrom(arr);
        // Loading assigns the backing fields rather than the properties, so it does not write the
        // file back. Id is replaced with the saved id.
        Id = characterDataProtobuf.Id;
        level = characterDataProtobuf.Level;
        unlock = characterDataProtobuf.Unlock;
        inTeam = characterDataProtobuf.InTeam;
    }

    public override void WriteToProtobuf()
    {
        CharacterDataProtobuf characterDataProtobuf = new CharacterDataProtobuf();
        characterDataProtobuf.Id = Id;
        characterDataProtobuf.Level = level;
        characterDataProtobuf.Unlock = unlock;
        characterDataProtobuf.InTeam = inTeam;
        byte[] data;
        // The message is serialized into memory first. WriteAllBytes then creates the file or
        // overwrites it whole.
        using (MemoryStream stream = new MemoryStream())
        {
            characterDataProtobuf.WriteTo(stream);
            data = stream.ToArray();
        }
        File.WriteAllBytes(protobufFilePath, data);
    }
    #endregion
}
