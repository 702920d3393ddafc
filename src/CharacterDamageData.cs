using System;

/// <summary>
/// 角色受伤害配置
/// </summary>
[Serializable]
public class CharacterDamageData
{
    public string id;       // ID
    public float damageRate;// 伤害比例
    public float blastUpRate;// 击飞比例

}
