// Stand-in for UnityEngine.AI.NavMeshAgent, without a nav mesh: when enabled, not stopped and given a
// destination, it moves its object straight toward the destination at speed each frame.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        [SerializeField] float m_Speed = 3.5f;
        [SerializeField] float m_Acceleration = 8f;
        Vector3 target;
        bool hasPath, stopped;

        public float speed { get { return m_Speed; } set { m_Speed = value; } }
        public float acceleration { get { return m_Acceleration; } set { m_Acceleration = value; } }
        public bool isStopped { get { return stopped; } set { stopped = value; } }
        public Vector3 velocity { get; private set; }
        public Vector3 destination { get { return hasPath ? target : transform.position; } set { SetDestination(value); } }
        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, target) : 0f; } }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            // This always returns true, even though there is no nav mesh; Unity's agent returns
            // false when the destination cannot be requested.
            return true;
        }

        void Update()
        {
            velocity = Vector3.zero;
            if (stopped || !hasPath || Time.deltaTime <= 0f) return;
            Vector3 to = target - transform.position;
            float step = m_Speed * Time.deltaTime;
            // Acceleration and obstacles are ignored: the object moves at full speed in a straight
            // line, where Unity's agent speeds up along a path on the nav mesh.
            Vector3 move = to.magnitude <= step ? to : to.normalized * step;
            transform.position += move;
            velocity = move / Time.deltaTime;
        }

        void OnDisable() { velocity = Vector3.zero; }
    }
}
