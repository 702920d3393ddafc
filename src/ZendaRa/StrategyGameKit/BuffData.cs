/*
 * Holds one buff's settings, which Buff.Init reads to set its timers.
 */
using System;

namespace ZendaRa.StrategyGameKit
{
    [Serializable]
    public class BuffData
    {
        public string id;

        public BuffType buffType;

        public float duration;

        public float value;

        public float interval;

        public string effectResourcePath;

        public BuffData(BuffType buffType)
        {
            id = string.Empty;
            this.buffType = buffType;
            // Both are float.MaxValue, so Buff.Init starts no removal or tick coroutine, and the
            // buff lasts until something removes it.
            duration = float.MaxValue;
            value = 0f;
            interval = float.MaxValue;
            effectResourcePath = "-1";
        }

        public BuffData()
        {
        }
    }
}
