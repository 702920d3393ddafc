/*
 * Holds PlayerPrefs key names. ResetAll erases every PlayerPrefs entry, not only these keys, and
 * then calls Init.
 */
using UnityEngine;

public class KeyCenter
{
    //强拆合成符石选择发现
    public static string FightCandidateConfigKey = "FightCandidateConfigKey";
    //表示首次充值的状态
    public static string FIRST_PURCHASE_IS_OVER = "FIRST_PURCHASE_IS_OVER";


    public static void ResetAll()
    {
        PlayerPrefs.DeleteAll();
        Init();
    }

    public static void Init()
    {
    }

    public static void ShowAllValues()
    {
    }

}
