/*
 * Stores a target point set from outside and gives it to its NavMesh agent every frame, so callers
 * only store the point and the agent picks it up on the next Update.
 */
using UnityEngine;
using UnityEngine.AI;

public class Soldier : MonoBehaviour {    
    private NavMeshAgent agent;
    private Vector3 destination;

	private void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    private void Update()
    {
        agent.destination = destination;
    }

	public void SetDestination(Vector3 destination)
    {
        this.destination = destination;
    }
}
