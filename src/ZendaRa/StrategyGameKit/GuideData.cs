/*
 * One tutorial step record. It holds the step's id, the step that must be ended first, the next
 * and jump ids, and how the step is presented: a button to press, a reward image, and a pointing
 * hand with rotation and offsets. It also holds a dialog with rotation, offsets and text, a mask
 * with its opacity, and an area name.
 */
using System;
using UnityEngine;
namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 引导数据
    /// </summary>
    [Serializable]
    public class GuideData
    {
        public string ID;                       // ID

        public string IDCanBeEnded;             // 需要处于该IDEnd状态才会转入这个步骤

        public string NextID;                   // 下一步的ID

        public string IDJump;                   // 当此步骤结束时跳转到的ID

        public bool touchButton;                // 是否需要点击按钮

        public string buttonPath;               // 按钮路径

        public string imagePath;                // 奖励图标

        public bool haveAHand;                  // 是否出现手

        public float handRotate;                // 手旋转角度

        public float handOffset_X;              // 手的X偏移

        public float handOffset_Y;              // 手的Y偏移

        public bool haveAConverstation;         // 是否出现对话

        public float converstationRotate;       // 对话框旋转角度

        public float converstationOffset_X;     // 对话框的X偏移

        public float converstationOffset_Y;     // 对话框的Y偏移

        public string converstationContext;     // 对话框内容

        public bool haveAMask;                  // 是否出现遮罩

        public bool isMaskOpaque;               // 是否是不透明遮罩

        public string AreaName;                 // 要显示的区域名称  
        /// <summary>
        /// Parameterless constructor that leaves every field at its default.
        /// </summary>
        public GuideData() { }

        // 便于用数据表初始化
        public GuideData(string ID , string NextID, string IDJump , bool haveMask,bool touchButton,string imagePath,float handOffset_X)
        {
            // This constructor fills only seven fields, and the haveMask argument goes to
            // haveAMask. IDCanBeEnded, buttonPath, haveAHand, handRotate, handOffset_Y,
            // isMaskOpaque, AreaName and all the dialog fields keep their defaults of null, 0 or
            // false.
            this.ID = ID;
            this.NextID = NextID;
            this.IDJump = IDJump;
            this.haveAMask = haveMask;
            this.touchButton = touchButton;
            this.imagePath = imagePath;
            this.handOffset_X = handOffset_X;
        }
    }
}
