// Stand-in for UnityEngine.ScriptableObject (Unity engine API): a data asset; Resources.Load fills
// it from JSON.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Serialization.InitDefaults(so);
            return so;
        }
    }
}
