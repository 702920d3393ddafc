using System;
using System.IO;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Base of every table row that can be bought or saved. It carries the prices the buy buttons
    /// charge, and saves the row's progress to its own file under the persistent data folder.
    /// </summary>
    [Serializable]
    public class ZendaRaObject
    {
        /// <summary>
        /// 所需金币
        /// </summary>
        public int goldNeed;
        /// <summary>
        /// 所需钻石
        /// </summary>
        public int diamondNeed;
        /// <summary>
        /// 所需广告次数
        /// </summary>
        public int adsNeed;
        /// <summary>
        /// 对象类型, the buy buttons cast the object by it
        /// </summary>
        public ZendaRaObjectType objectType;
        /// <summary>
        /// True when the object counts its own watched ads instead of spending the shared count.
        /// </summary>
        public bool privateAds;

        /// <summary>
        /// Save file of this object, set by Initialize.
        /// </summary>
        protected string protobufFilePath;

        /// <summary>
        /// Save key given to Initialize; the watched ads are kept in PlayerPrefs under it.
        /// </summary>
        private string saveKey;

        /// <summary>
        /// 已看广告次数
        /// </summary>
        public int AdsFinished
        {
            get { return PlayerPrefs.GetInt(saveKey); }
            set { PlayerPrefs.SetInt(saveKey, value); }
        }

        public virtual void Init()
        {
        }

        /// <summary>
        /// Points the save file at the given key, then loads it, or writes it first when it does
        /// not exist yet.
        /// </summary>
        protected void Initialize(string key)
        {
            saveKey = key;
            protobufFilePath = Path.Combine(Application.persistentDataPath, key);
            if (File.Exists(protobufFilePath))
            {
                ReadFromProtobuf();
            }
            else
            {
                WriteToProtobuf();
            }
        }

        public virtual void ReadFromProtobuf()
        {
        }

        public virtual void WriteToProtobuf()
        {
        }
    }
}
