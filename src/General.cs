/*
 * Each physics step, this sets a Rigidbody's velocity from the cross-platform Horizontal and
 * Vertical axes, and it exposes that velocity to other code. As a spawner of Sidekick objects, it
 * moves each spawned one to its own position after the base spawn handling runs.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class General : EzSpawner<Sidekick, General> {
    private Rigidbody body;

	public float moveSpeed = 10;

    public Vector3 velocity
    {
        get
        {
            return body.velocity;
        }
    }

    private void Awake()
    {
        body = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
		float hor = CrossPlatformInputManager.GetAxis("Horizontal");
		float ver = CrossPlatformInputManager.GetAxis("Vertical");

        Vector3 inputVelocity = new Vector3(hor, 0, ver);

        if(inputVelocity.magnitude > float.Epsilon)
        {
            // Input is normalized, so the speed is moveSpeed in every direction; axes (1,1) have
            // magnitude 1.41 but still give speed moveSpeed. When there is no input, the body
            // stops at once.
            body.velocity = inputVelocity.normalized * moveSpeed;
        }
        else
            body.velocity = Vector3.zero;
    }

    protected override void OnSpawn(Sidekick sidekick)
    {
        base.OnSpawn(sidekick);

        sidekick.transform.position = transform.position;
    }
}
