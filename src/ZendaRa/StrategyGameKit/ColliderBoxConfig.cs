/*
 * A serialized pair of resource paths, one for the square collider box prefab and one for the
 * circle one.
 */
using System;
using UnityEngine;

/// <summary>
/// 定义一个要从编辑器生成的Config类型。
/// 可以定义与Config目录下的任何*.xlsx数据表里的定义格式相同的Class类型。
/// 在脚本上应用[System.Serializable]属性以使Class内容可见。
/// </summary>
namespace ZendaRa.StrategyGameKit
{

    [Serializable]
    public class ColliderBoxConfig
    {
        public string squreBoxPrefabPath;
        public string circleBoxPrefabPath;
    }
}
