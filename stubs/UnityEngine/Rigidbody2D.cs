// Stand-in for UnityEngine.Rigidbody2D (Unity engine API): a body that Physics2D moves each fixed
// step: a dynamic body by gravity x gravityScale, forces and its velocity, a kinematic one by its
// velocity only, a static one not at all. Bodies do not push each other; only triggers report.
using System;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public float mass = 1;
        [SerializeField] RigidbodyType2D m_BodyType;
        [NonSerialized] Vector2 m_Velocity;
        [NonSerialized] Vector2 m_Force;

        public Rigidbody2D() { Physics2D.s_Bodies.Add(this); }

        public RigidbodyType2D bodyType
        {
            get { return m_BodyType; }
            set { m_BodyType = value; if (value == RigidbodyType2D.Static) m_Velocity = Vector2.zero; }
        }
        public Vector2 velocity { get { return m_Velocity; } set { if (m_BodyType != RigidbodyType2D.Static) m_Velocity = value; } }
        public float rotation { get { return transform.eulerAngles.z; } set { transform.rotation = Quaternion.Euler(0, 0, value); } }

        public void AddForce(Vector2 force)
        {
            if (m_BodyType == RigidbodyType2D.Dynamic) m_Force += force;
        }

        internal void Step(float dt)
        {
            if (m_BodyType == RigidbodyType2D.Static) return;
            if (m_BodyType == RigidbodyType2D.Dynamic) m_Velocity += (Physics2D.gravity * gravityScale + m_Force / mass) * dt;
            m_Force = Vector2.zero;
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x + m_Velocity.x * dt, p.y + m_Velocity.y * dt, p.z);
        }
    }
}
