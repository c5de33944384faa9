/*
 * A left click, ignored while left Shift is held, sends a NavMesh agent to the clicked point.
 * Every frame, each spawned Soldier is sent to its own slot around the agent's destination, chosen
 * by CircleFormer from the soldier's list index. A newly spawned soldier starts at the next free
 * slot around the player's current position.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;

public class Player : EzSpawner<Soldier, Player> {
    public CircleFormer circleFormer;
    
    private NavMeshAgent agent;
    private RaycastHit hit = new RaycastHit();
    private List<Soldier> soldiers = new List<Soldier>();

    private void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    protected override void Update()
    {
        base.Update();

        if (Input.GetMouseButtonDown(0)
            && !Input.GetKey(KeyCode.LeftShift))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray.origin, ray.direction, out hit))
            {
                agent.destination = hit.point;
            }
        }

        for (int i = 0; i < soldiers.Count; i++)
        {
            // Slots are recomputed every frame from the current destination, so the soldiers
            // follow whenever it changes.
            soldiers[i].SetDestination(circleFormer.GetPosition(agent.destination, i));
        }
    }

    protected override void OnSpawn(Soldier soldier)
    {
        base.OnSpawn(soldier);

        // The position is computed before Add, so soldiers.Count equals the new soldier's index,
        // which is the same slot Update will give it.
        soldier.transform.position = circleFormer.GetPosition(transform.position, soldiers.Count);
        soldiers.Add(soldier);
    }
}
