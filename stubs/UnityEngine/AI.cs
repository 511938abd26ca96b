// Stand-in for Unity's navigation agent (not Unity's code): it moves its object straight at its
// destination at speed, each frame, and reports what it does.
namespace UnityEngine.AI
{
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f, stoppingDistance;
        public Vector3 velocity { get; private set; }
        public bool hasPath { get; private set; }
        bool stopped;
        Vector3 destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return hasPath = true;
        }

        public void Stop() => stopped = true;
        public void Resume() => stopped = false;

        void Update()
        {
            velocity = Vector3.zero;
            if (!hasPath || stopped) return;
            var to = destination - transform.position;
            var distance = to.magnitude;
            if (distance <= stoppingDistance)
            {
                hasPath = false;
                return;
            }
            velocity = to * (speed / distance);
            var step = speed * Time.deltaTime;
            transform.position = step >= distance ? destination : transform.position + to * (step / distance);
        }
    }
}
