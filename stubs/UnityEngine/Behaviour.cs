// Stand-in for UnityEngine.Behaviour (Unity engine API): a component that can be enabled and
// disabled; a MonoBehaviour gets OnEnable/OnDisable when that changes on an active object.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_GameObject != null && m_GameObject.activeInHierarchy) Engine.EnabledChanged(this, value);
            }
        }

        public bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
    }
}
