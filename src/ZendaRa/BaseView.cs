/*
 * Views are MonoBehaviours that ContextManager drives through these virtual hooks, and InitOnce is
 * meant for one-time wiring. The subclasses here override the hooks and call base.OnEnter first,
 * so their object is already active when they fill it.
 */
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// 界面基类：进入时显示，退出时隐藏；暂停和恢复默认不做事，由子类决定
    /// </summary>
    public class BaseView : MonoBehaviour
    {
        /// <summary>
        /// 界面背后遮罩的颜色
        /// </summary>
        public Color maskColor = new Color(0f, 0f, 0f, 0.5f);

        /// <summary>
        /// 点击遮罩时关闭界面
        /// </summary>
        public bool touchMaskToClose;

        /// <summary>
        /// 界面实例创建后调用一次
        /// </summary>
        public virtual void InitOnce()
        {
        }

        public virtual void OnEnter(BaseContext context)
        {
            gameObject.SetActive(true);
        }

        public virtual void OnExit(BaseContext context)
        {
            gameObject.SetActive(false);
        }

        public virtual void OnPause(BaseContext context)
        {
        }

        public virtual void OnResume(BaseContext context)
        {
        }
    }
}
