/*
 * Each physics step, eases a Rigidbody's velocity toward moveSpeed times its offset to the General
 * instance, so the pull grows with distance.
 */
using UnityEngine;

public class Sidekick : MonoBehaviour {     
	public float moveSpeed = 5;
	private Rigidbody body;

    private void Awake()
    {        
        body = GetComponent<Rigidbody>();
	}

    private void FixedUpdate()
    {
		Vector3 direction = General.GetInstance().transform.position - transform.position;

		body.velocity = Vector3.Lerp(body.velocity, direction * moveSpeed, Time.fixedDeltaTime * 1f);
    }
}
