// Stand-in for the Unity engine: plain navigation. An agent moves its transform straight toward its
// destination at its speed while it is not stopped; every point is on the NavMesh.
using UnityEngine.StandIn;

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; internal set; }
    }

    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float acceleration = 8;
        Vector3 target;
        bool hasPath, stopped;
        Vector3 moving;

        public Vector3 destination
        {
            get { return hasPath ? target : transform.position; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            return true;
        }

        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, target) : 0; } }

        public Vector3 desiredVelocity
        {
            get { return hasPath && !stopped ? (target - transform.position).normalized * speed : Vector3.zero; }
        }

        public Vector3 velocity
        {
            get { return moving; }
            set { moving = value; }
        }

        public void Stop() { stopped = true; }
        public void Resume() { stopped = false; }

        void Update()
        {
            if (!hasPath || stopped)
                return;
            // Full speed is reached at once and acceleration is not used in this stub; Unity's
            // agent speeds up by its acceleration and steers along the NavMesh around obstacles.
            Vector3 next = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            moving = Time.deltaTime > 0 ? (next - transform.position) / Time.deltaTime : Vector3.zero;
            transform.position = next;
        }
    }
}
