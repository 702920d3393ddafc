/*
 * Awake adds two AudioSources to the same GameObject: one set to loop for music and one for short
 * tones. Each call loads its clip by name from Resources under AudioPath, and Instance is assigned
 * only when Awake runs.
 */
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// 声音管理：挂在框架预制体上，一个音源放背景音乐，一个音源放音效。
    /// 声音文件在 Resources/Audio 下，按名字加载
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        /// <summary>
        /// 框架创建之前为 null
        /// </summary>
        public static AudioManager Instance;

        public const string AudioPath = "Audio/";

        private AudioSource musicSource;
        private AudioSource toneSource;

        void Awake()
        {
            Instance = this;
            musicSource = gameObject.AddComponent<AudioSource>();
            musicSource.loop = true;
            toneSource = gameObject.AddComponent<AudioSource>();
        }

        /// <summary>
        /// 播放一次音效
        /// </summary>
        public void PlayTone(string toneName)
        {
            // PlayOneShot lets several tones overlap on one source without replacing its clip.
            toneSource.PlayOneShot(Resources.Load<AudioClip>(AudioPath + toneName));
        }

        /// <summary>
        /// 循环播放背景音乐，替换正在放的
        /// </summary>
        public void PlayMusic(string musicName)
        {
            // Assigning a new clip and calling Play starts the new music from its beginning.
            musicSource.clip = Resources.Load<AudioClip>(AudioPath + musicName);
            musicSource.Play();
        }

        public void StopMusic()
        {
            musicSource.Stop();
        }

        public void PauseMusic()
        {
            musicSource.Pause();
        }

        /// <summary>
        /// 从暂停处继续播放背景音乐
        /// </summary>
        public void UnPauseMusic()
        {
            musicSource.Play();
        }
    }
}
