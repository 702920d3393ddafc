/*
 * Describes one attack or skill through public fields and stores three of them, id, level and
 * unlock state, in a protobuf file whose path comes from the base class. Init builds the storage
 * key from the type name and id, ReadFromProtobuf restores the three fields, and WriteToProtobuf
 * overwrites the file. Assigning Level or Unlock writes the file at once, while SetUnlock and all
 * other fields change memory alone.
 */
using UnityEngine;
using System.IO;
using Google.Protobuf;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 关键数据, 主要存储类, 包含此技能的Active时间和Cd等信息
    /// </summary>
    [System.Serializable]
    public class AttackData : ZendaRaObject
    {
        public string id;

        public AttackType attackType;

        public PropType propType;

        public bool startActive;

        public string name;

        public string description;

        public string skillDescription;

        public string icon;
        //动画类型
        public AnimationState animation;

        public int length;

        public string segments;

        public float CDMax;

        public int energyConsume;

        public string skillLevelId;

        //只在特定怪物身上有效
        public float damageAddedValue;

        public Vector2 previewOffset;

        public Vector2 previewColliderSize;

        public Vector2 previewColliderOffset;

        public float previewColliderAngle;

        [SerializeField]
        private int level;
        public int sortId;

        [SerializeField]
        private bool unlock;

        public bool isActive;
        //已使用过的
        public int Level
        {
            get
            {
                return level;
            }
            set
            {
                // Each assignment rewrites the whole file, so setting Level in a loop does one
                // file write per pass.
                level = value;
                WriteToProtobuf();
            }
        }

        //已解锁的
        public bool Unlock
        {
            get
            {
                return unlock;
            }
            set
            {
                unlock = value;
                WriteToProtobuf();
            }
        }

        /// <summary>
        /// Sets the backing field without calling WriteToProtobuf, so the file keeps the old value
        /// until a later write.
        /// </summary>
        public void SetUnlock(bool unlock)
        {
            this.unlock = unlock;
        }

        //表格化
        public AttackTargetType targetType;

        #region IStoreObject

        public override void Init()
        {
            // For an id of "fire" the key passed to Initialize is "AttackData_fire"; two instances
            // with the same id get the same key.
            Initialize(this.GetType().Name + "_" + id);
        }

        public override void ReadFromProtobuf()
        {
            byte[] bufferData = File.ReadAllBytes(protobufFilePath);
            AttackDataProtobuf attackDataProtobuf = AttackDataProtobuf.Parser.ParseFrom(bufferData);
            // Only id, level and unlock are restored; every other field keeps its in-memory value.
            id = attackDataProtobuf.Id;
            level = attackDataProtobuf.Level;
            unlock = attackDataProtobuf.Unlock;
        }

        public override void WriteToProtobuf()
        {
            AttackDataProtobuf attackDataProtobuf = new AttackDataProtobuf();
            attackDataProtobuf.Id = id;
            attackDataProtobuf.Level = level;
            attackDataProtobuf.Unlock = unlock;

            byte[] bufferData;

            using (MemoryStream stream = new MemoryStream())
            {
                attackDataProtobuf.WriteTo(stream);

                bufferData = stream.ToArray();
            }

            File.WriteAllBytes(protobufFilePath, bufferData);
        }

        #endregion
    }
}
