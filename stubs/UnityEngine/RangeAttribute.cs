// Stand-in for UnityEngine.RangeAttribute (Unity engine API): an inspector slider range; it only marks the field.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
