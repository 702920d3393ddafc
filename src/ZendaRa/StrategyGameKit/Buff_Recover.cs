/*
 * Recovery buff whose DoBuff step is overridden with an empty body.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 恢复Buff
    /// </summary>
    public class Buff_Recover : Buff
    {
        protected override void DoBuff()
        {
        }
    }
}
