using System;
using System.Collections.Generic;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Buff管理: adds the Buff_* component that a BuffType names to the goal and keeps the goal's
    /// BuffList. A character holds one buff of each type; a new one replaces the old.
    /// </summary>
    public class BuffSystem
    {
        private static BuffSystem instance;

        private readonly Dictionary<BuffType, Type> buffComponentTypes = new Dictionary<BuffType, Type>();

        public static BuffSystem GetInstance()
        {
            if (instance == null)
            {
                instance = new BuffSystem();
            }
            return instance;
        }

        public void AddSingleBuff(BuffInfo buffInfo, Character character_causer, Character character_goal)
        {
            BuffType buffType = buffInfo.BuffData.buffType;
            ForceRemoveSingleBuff(buffType, character_goal);

            Buff buff = (Buff)character_goal.gameObject.AddComponent(GetBuffComponentType(buffType));
            character_goal.BuffList.Add(buff);
            buff.Init(buffInfo, character_causer, character_goal);
        }

        public void ForceRemoveSingleBuff(BuffType buffType, Character character)
        {
            for (int i = character.BuffList.Count - 1; i >= 0; i--)
            {
                if (character.BuffList[i].buffData.buffType == buffType)
                {
                    character.BuffList[i].Remove();
                }
            }
        }

        public void ForceRemoveAllBuff(Character character)
        {
            for (int i = character.BuffList.Count - 1; i >= 0; i--)
            {
                // A buff's removal may already have taken others off the list.
                if (i < character.BuffList.Count)
                {
                    character.BuffList[i].Remove();
                }
            }
        }

        /// <summary>
        /// The component class has the BuffType's name, in the global namespace or in this one.
        /// </summary>
        private Type GetBuffComponentType(BuffType buffType)
        {
            Type type;
            if (!buffComponentTypes.TryGetValue(buffType, out type))
            {
                string name = buffType.ToString();
                type = typeof(Buff).Assembly.GetType(name) ?? typeof(Buff).Assembly.GetType(typeof(Buff).Namespace + "." + name);
                buffComponentTypes.Add(buffType, type);
            }
            return type;
        }
    }
}
