// Stand-in for UnityEngine.SerializeField (Unity engine API): marks a private field that Unity serializes; the stand-in's copy and prefab loading honour it.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
}
