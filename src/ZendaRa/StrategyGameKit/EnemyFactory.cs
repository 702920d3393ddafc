using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 无尽模式标记: FightSceneManager adds it in the endless mode. The endless waves themselves
    /// are run by CharacterLoader.CallOpponent, so it holds no logic of its own.
    /// </summary>
    public class EnemyFactory : MonoBehaviour
    {
    }
}
