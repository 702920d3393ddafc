/*
 * Effects come from ResourceManager's pool. Non-looping ones are returned after a delay by a
 * coroutine run on ZendaRaFramework. The enum overload reads the loop flag from the prefab's first
 * particle system and then calls the path overload, which places, flips and activates the pooled
 * instance.
 */
using System.Collections;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// 特效管理：特效实例取自对象池。不循环的特效播完（duration 秒）自动回收，
    /// 循环的特效由调用者自己移除
    /// </summary>
    public class ParticleManager : Singleton<ParticleManager>
    {
        /// <summary>
        /// 特效预制体的目录
        /// </summary>
        public const string RootPath = "Particle/Prefab/";

        /// <summary>
        /// 播放 Particle/Prefab 下以 particleType 命名的特效，是否循环由特效自己的粒子系统决定
        /// </summary>
        public GameObject PlayEffect(ParticleType particleType, Vector3 position, Transform parent = null, int facingDirection = 1)
        {
            string path = RootPath + particleType;
            // The prefab is loaded only to read loop. Passing true also finds a particle system on
            // an inactive child, and a prefab without any particle system throws here.
            bool loop = Resources.Load<GameObject>(path).GetComponentInChildren<ParticleSystem>(true).main.loop;
            return PlayEffect(path, Quaternion.identity, position, parent, facingDirection, loop);
        }

        /// <summary>
        /// 在世界坐标 position 播放特效，facingDirection 为 -1 时水平翻转
        /// </summary>
        /// <param name="loop">循环特效不自动回收</param>
        /// <param name="duration">自动回收前的秒数，不大于 0 时用粒子系统的时长</param>
        public GameObject PlayEffect(string path, Quaternion rotation, Vector3 position, Transform parent, int facingDirection = 1, bool loop = false, float duration = 0f)
        {
            GameObject effect = ResourceManager.Instance.GetObjectFromPool(path, false);
            // The parent is set without keeping world values and the world position is set
            // afterwards, so the effect lands at position whatever the parent.
            effect.transform.SetParent(parent, false);
            effect.transform.position = position;
            effect.transform.rotation = rotation;
            Vector3 scale = effect.transform.localScale;
            // Abs followed by the multiply makes the sign of x follow facingDirection, whatever
            // the pooled scale. Example: x 2 with -1 gives -2, and a previously flipped -2 with 1
            // gives 2.
            scale.x = Mathf.Abs(scale.x) * facingDirection;
            effect.transform.localScale = scale;
            effect.SetActive(true);
            if (!loop)
            {
                if (duration <= 0f)
                {
                    // The fallback is the main duration of the first active particle system found,
                    // since inactive children are not searched here.
                    duration = effect.GetComponentInChildren<ParticleSystem>().main.duration;
                }
                ZendaRaFramework.Instance.StartCoroutine(RecycleEffect(effect, duration));
            }
            return effect;
        }

        private IEnumerator RecycleEffect(GameObject effect, float duration)
        {
            // WaitForSeconds counts scaled time, so a time scale of 0 keeps the effect out of the
            // pool.
            yield return Yielders.GetWaitForSeconds(duration);
            ResourceManager.Instance.ReturnObjectToPool(effect);
        }
    }
}
