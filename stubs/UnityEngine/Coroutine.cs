// Stand-in for UnityEngine.Coroutine (Unity engine API): a running coroutine, a stack of nested
// enumerators that the Engine steps.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Root;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal object m_Wait;
        internal double m_ResumeAt;
        internal int m_Frame;
        internal bool m_Done;
    }
}
