// Stand-in for UnityEngine.TooltipAttribute (Unity engine API): an inspector tooltip; it only marks the field.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
}
