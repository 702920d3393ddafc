// Stand-in for UnityEngine.SpaceAttribute (Unity engine API): inspector spacing; it only marks the field.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
}
