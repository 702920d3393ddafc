/*
 * One sign-in row: an id and its reward, both kept as strings.
 */
using System;
using UnityEngine;

/// <summary>
/// 出战者配置
/// </summary>
namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class SignInData
    {
        public string id;
        
        public string reward;
    }
}
