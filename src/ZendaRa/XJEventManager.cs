/*
 * Keeps one multicast EventHandler per XJEventType. AddListener and RemoveListener combine
 * handlers into it, and PostNotification calls it either at once or, through a coroutine, after a
 * delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// 全局事件管理：同步派发，监听者按添加顺序收到通知
    /// </summary>
    public class XJEventManager : Singleton<XJEventManager>
    {
        private readonly Dictionary<XJEventType, EventHandler> listeners = new Dictionary<XJEventType, EventHandler>();

        public void AddListener(XJEventType type, EventHandler handler)
        {
            EventHandler current;
            // A missing key leaves current as null, and null plus handler is just handler.
            listeners.TryGetValue(type, out current);
            listeners[type] = current + handler;
        }

        public void RemoveListener(XJEventType type, EventHandler handler)
        {
            EventHandler current;
            if (listeners.TryGetValue(type, out current))
            {
                // Removing the last handler stores null rather than deleting the key, and
                // PostNotification checks for that. An unknown key is ignored.
                listeners[type] = current - handler;
            }
        }

        public void PostNotification(XJEventType type, object sender, EventArgs e)
        {
            EventHandler handler;
            if (listeners.TryGetValue(type, out handler) && handler != null)
            {
                // A listener that throws stops the listeners after it from running and passes the
                // exception to the caller.
                handler(sender, e);
            }
        }

        /// <summary>
        /// 延迟派发，协程挂在 host 上
        /// </summary>
        public void PostNotificationDelay(XJEventType type, object sender, EventArgs e, MonoBehaviour host, float seconds)
        {
            // If host is disabled or destroyed, the coroutine stops and the notification is never
            // sent.
            host.StartCoroutine(PostLater(type, sender, e, seconds));
        }

        private IEnumerator PostLater(XJEventType type, object sender, EventArgs e, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            PostNotification(type, sender, e);
        }
    }
}
