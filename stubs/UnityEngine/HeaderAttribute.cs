// Stand-in for UnityEngine.HeaderAttribute (Unity engine API): an inspector label; it only marks the field.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
