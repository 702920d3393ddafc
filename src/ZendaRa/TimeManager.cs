using System;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// 时间管理：游戏暂停与恢复、每帧时长、时间戳
    /// </summary>
    public class TimeManager : Singleton<TimeManager>
    {
        /// <summary>
        /// 本帧的游戏时长，暂停时为 0
        /// </summary>
        public static float FrameTime
        {
            get { return Time.deltaTime; }
        }

        /// <summary>
        /// 当前时间戳（Unix 秒）
        /// </summary>
        public int TimeStamp
        {
            get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
        }

        /// <summary>
        /// 暂停游戏时间；pauseMusic 为 true 时背景音乐也暂停（结算界面的音效照常播放）
        /// </summary>
        public void Pause(bool pauseMusic = false)
        {
            Time.timeScale = 0f;
            if (pauseMusic)
            {
                AudioManager.Instance.PauseMusic();
            }
        }

        /// <summary>
        /// 恢复游戏时间；unPauseMusic 为 true 时背景音乐也恢复
        /// </summary>
        public void UnPause(bool unPauseMusic = false)
        {
            Time.timeScale = 1f;
            if (unPauseMusic)
            {
                AudioManager.Instance.UnPauseMusic();
            }
        }
    }
}
