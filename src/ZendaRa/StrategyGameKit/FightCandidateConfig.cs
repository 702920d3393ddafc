/*
 * Keeps two lists of selected ids, one for fighters and one for magic, and mirrors them into
 * PlayerPrefs as PlayerPrefsX string arrays. Init restores each list from its saved array, or on
 * the first run saves one default id and adds it. Assigning through either property replaces the
 * list and rewrites the saved array at once. Editing the returned list in place is not saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class FightCandidateConfig
    {
        [UnityEngine.SerializeField]
        List<string> fightCandidateList;
        public List<string> FightCandidateList
        {
            get { return fightCandidateList; }
            set
            {
                fightCandidateList = value;
                PlayerPrefsX.SetStringArray(pKey, fightCandidateList.ToArray());
            }
        }
        /// <summary>
        /// Storage key for the fighter list. Renaming it orphans any arrays already saved under the
        /// old key.
        /// </summary>
        string pKey = "FightCandidateConfigKey";
        [UnityEngine.SerializeField]
        List<string> fightMagicCandidateList;
        public List<string> FightMagiCandidateList
        {
            get { return fightMagicCandidateList; }
            set
            {
                fightMagicCandidateList = value;
                PlayerPrefsX.SetStringArray(mKey, fightMagicCandidateList.ToArray());
            }
        }

        string mKey = "FightMagiCandidatecConfigKey";

        public void Init()
        {
            if (UnityEngine.PlayerPrefs.HasKey(pKey))
            {
                string[] savedIds = PlayerPrefsX.GetStringArray(pKey);
                for (int i = 0; i < savedIds.Length; i++)
                {
                    // Empty strings are skipped. Init appends to whatever the serialized list
                    // already holds rather than clearing it first.
                    if (savedIds[i] != string.Empty)
                    {
                        fightCandidateList.Add(savedIds[i]);
                    }
                }
            }
            else
            {
                // On the first run the default is also written to storage, so later launches take
                // the restore path.
                PlayerPrefsX.SetStringArray(pKey, new string[] { "100" });
                fightCandidateList.Add("100");
            }

            if (UnityEngine.PlayerPrefs.HasKey(mKey))
            {
                string[] savedIds = PlayerPrefsX.GetStringArray(mKey);
                for (int i = 0; i < savedIds.Length; i++)
                {
                    if (savedIds[i] != string.Empty)
                    {
                        fightMagicCandidateList.Add(savedIds[i]);
                    }
                }
            }
            else
            {
                PlayerPrefsX.SetStringArray(mKey, new string[] { "10000" });
                fightMagicCandidateList.Add("10000");
            }

        }

    }
}
