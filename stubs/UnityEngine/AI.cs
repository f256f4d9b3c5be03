// Stand-in for the game engine's navigation (UnityEngine.AI): no navigation mesh; an agent goes straight toward
// its destination at its speed each frame and stops within stoppingDistance.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool hasPath;
        public Vector3 velocity;
        Vector3 destination;

        public bool pathPending => false;
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        internal void Move()
        {
            velocity = Vector3.zero;
            if (!hasPath) return;
            Vector3 to = destination - transform.position;
            float left = to.magnitude - stoppingDistance, step = speed * Time.deltaTime;
            if (left <= step)
            {
                transform.position += to.normalized * System.Math.Max(left, 0f);
                hasPath = false;
                return;
            }
            velocity = to.normalized * speed;
            transform.position += to.normalized * step;
        }
    }

    public class NavMeshPath { }
}
