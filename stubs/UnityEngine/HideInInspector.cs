// Stand-in for UnityEngine.HideInInspector (Unity engine API): an inspector hint; it only marks the field.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
