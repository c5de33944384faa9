// Stand-in for Unity's UnityEngine.AI.NavMeshAgent (plain C# replacement, not Unity).
namespace UnityEngine.AI
{
    // No navigation mesh: the agent walks in a straight line to its destination at its speed, facing where it goes.
    public sealed class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;

        private bool hasDestination;
        private Vector3 target;

        // Without a destination the agent's own position, as Unity answers.
        public Vector3 destination
        {
            get { return hasDestination ? target : transform.position; }
            set
            {
                target = value;
                hasDestination = true;
            }
        }

        private void Update()
        {
            if (!hasDestination)
            {
                return;
            }
            Vector3 position = transform.position;
            Vector3 toTarget = target - position;
            transform.position = Vector3.MoveTowards(position, target, speed * Time.deltaTime);
            Vector3 flat = new Vector3(toTarget.x, 0f, toTarget.z);
            if (flat.sqrMagnitude > 1e-8f)
            {
                transform.rotation = Quaternion.LookRotation(flat);
            }
        }
    }
}
