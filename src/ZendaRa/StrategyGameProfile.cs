using System;
using System.IO;
using LitJson;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// 玩家存档. The serialized values are the start of a new game; Init replaces them with the
    /// save file when there is one, and every setter writes the file again.
    /// </summary>
    [Serializable]
    public class StrategyGameProfile
    {
        [SerializeField]
        private int gold;

        [SerializeField]
        private int diamond;

        [SerializeField]
        private int adsCount;

        [SerializeField]
        private string weaponId;

        [SerializeField]
        private string equipId;

        [SerializeField]
        private string mainMissionProgress;

        private string savePath;

        /// <summary>
        /// Raised after Gold changes, with the new value less the old one.
        /// </summary>
        public event Action<int> goldRefreshEvent;

        /// <summary>
        /// Raised after Diamond changes, with the new value less the old one.
        /// </summary>
        public event Action<int> diamondRefreshEvent;

        /// <summary>
        /// Raised after AdsCount changes.
        /// </summary>
        public event Action AdsFinishedEvent;

        /// <summary>
        /// 金币
        /// </summary>
        public int Gold
        {
            get { return gold; }
            set
            {
                int gap = value - gold;
                gold = value;
                Save();
                if (goldRefreshEvent != null)
                {
                    goldRefreshEvent(gap);
                }
            }
        }

        /// <summary>
        /// 钻石
        /// </summary>
        public int Diamond
        {
            get { return diamond; }
            set
            {
                int gap = value - diamond;
                diamond = value;
                Save();
                if (diamondRefreshEvent != null)
                {
                    diamondRefreshEvent(gap);
                }
            }
        }

        /// <summary>
        /// 广告次数
        /// </summary>
        public int AdsCount
        {
            get { return adsCount; }
            set
            {
                adsCount = value;
                Save();
                if (AdsFinishedEvent != null)
                {
                    AdsFinishedEvent();
                }
            }
        }

        /// <summary>
        /// 当前武器Id
        /// </summary>
        public string WeaponId
        {
            get { return weaponId; }
            set { weaponId = value; Save(); }
        }

        /// <summary>
        /// 当前装备Id
        /// </summary>
        public string EquipId
        {
            get { return equipId; }
            set { equipId = value; Save(); }
        }

        /// <summary>
        /// 主线进度, the id of the furthest stage open
        /// </summary>
        public string MainMissionProgress
        {
            get { return mainMissionProgress; }
            set { mainMissionProgress = value; Save(); }
        }

        /// <summary>
        /// Reads the save file if it exists; otherwise the serialized start values stay.
        /// </summary>
        public void Init()
        {
            savePath = Path.Combine(Application.persistentDataPath, "StrategyGameProfile.json");
            if (File.Exists(savePath))
            {
                JsonData data = JsonMapper.ToObject(File.ReadAllText(savePath));
                gold = (int)data["gold"];
                diamond = (int)data["diamond"];
                adsCount = (int)data["adsCount"];
                weaponId = (string)data["weaponId"];
                equipId = (string)data["equipId"];
                mainMissionProgress = (string)data["mainMissionProgress"];
            }
        }

        private void Save()
        {
            JsonData data = new JsonData();
            data["gold"] = gold;
            data["diamond"] = diamond;
            data["adsCount"] = adsCount;
            data["weaponId"] = weaponId;
            data["equipId"] = equipId;
            data["mainMissionProgress"] = mainMissionProgress;
            File.WriteAllText(savePath, data.ToJson());
        }
    }
}
