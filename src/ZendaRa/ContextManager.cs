/*
 * Contexts, not views, are stacked. Each hook call looks up the view for the context's ViewType
 * through UIManager and hands the same context object back on pause, resume and exit.
 */
using System.Collections.Generic;

namespace ZendaRa
{
    /// <summary>
    /// 界面栈：Push 暂停栈顶界面并进入新界面，Pop 退出栈顶界面并恢复下面的界面。
    /// 栈先更新再调界面的回调，所以回调里可以再 Push/Pop
    /// </summary>
    public class ContextManager : Singleton<ContextManager>
    {
        private readonly Stack<BaseContext> contextStack = new Stack<BaseContext>();

        /// <summary>
        /// 进入场景时调用：清空上个场景的栈
        /// </summary>
        public void Init()
        {
            contextStack.Clear();
        }

        public void Push(BaseContext nextContext)
        {
            // The top is read before the push, so the view that gets paused is the old top.
            // Example: with stack [Map], Push(Pause) pauses Map's view and then enters Pause's.
            BaseContext curContext = contextStack.Count != 0 ? contextStack.Peek() : null;
            contextStack.Push(nextContext);
            if (curContext != null)
            {
                UIManager.Instance.GetSingleUI(curContext.ViewType).OnPause(curContext);
            }
            UIManager.Instance.GetSingleUI(nextContext.ViewType).OnEnter(nextContext);
        }

        public void Pop()
        {
            // Pop on an empty stack does nothing.
            if (contextStack.Count == 0)
            {
                return;
            }
            BaseContext curContext = contextStack.Pop();
            UIManager.Instance.GetSingleUI(curContext.ViewType).OnExit(curContext);
            if (contextStack.Count != 0)
            {
                BaseContext lastContext = contextStack.Peek();
                UIManager.Instance.GetSingleUI(lastContext.ViewType).OnResume(lastContext);
            }
        }

        /// <summary>
        /// 栈顶界面在 UIRoot 下的物体名
        /// </summary>
        public string PeekStackTopView()
        {
            // Throws InvalidOperationException when the stack is empty.
            return contextStack.Peek().ViewType.Name;
        }
    }
}
