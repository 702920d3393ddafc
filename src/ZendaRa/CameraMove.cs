using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// 摄像机移动: on the main camera; in FollowTarget_Point mode it eases its X toward the
    /// target's X each frame, until PauseMove stops it.
    /// </summary>
    public class CameraMove : MonoBehaviour
    {
        public static CameraMove Instance;

        /// <summary>
        /// 跟随速度: the share of the gap closed per second
        /// </summary>
        public float followSpeed = 5f;

        private CameraMode cameraMode;

        private Transform target;

        private bool paused;

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public void SetCameraMode(CameraMode cameraMode, Transform target)
        {
            this.cameraMode = cameraMode;
            this.target = target;
            paused = false;
        }

        /// <summary>
        /// 停止移动, e.g. when the hero dies
        /// </summary>
        public void PauseMove()
        {
            paused = true;
        }

        void LateUpdate()
        {
            if (paused || cameraMode != CameraMode.FollowTarget_Point || target == null)
            {
                return;
            }
            float x = Mathf.Lerp(transform.position.x, target.position.x, Mathf.Clamp01(followSpeed * Time.deltaTime));
            transform.position = new Vector3(x, transform.position.y, transform.position.z);
        }
    }
}
