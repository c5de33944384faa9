/*
 * A trigger that, on a countdown shared by all colliders inside, steers each object on guideLayer
 * toward the world-space guideVelocity at highSpeed times velocityMultiplier.
 */
using UnityEngine;

public class Baffle : MonoBehaviour
{
    [SerializeField] private Vector3 guideVelocity;
    [SerializeField] private string guideLayer;
    [SerializeField] private int maxStayCheckInterval = 5;
    [SerializeField] private float velocityMultiplier = 1f;

    private int stayCheckTimes = 0;

    private void OnTriggerStay(Collider other)
    {
        // Pushes at most once per maxStayCheckInterval + 1 stay calls.
        if ((--stayCheckTimes) < 0)
        {
            stayCheckTimes = maxStayCheckInterval;

            SetColliderTurn(other);
        }
    }

    private void SetColliderTurn(Collider other)
    {
        // Objects on guideLayer must carry an Animal component.
        if (other.gameObject.layer == LayerMask.NameToLayer(guideLayer))
        {
            other.GetComponent<Animal>().TurnToDirectionAndSetHighSpeedWithInterpolation(guideVelocity, velocityMultiplier);
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawLine(transform.position, transform.position + guideVelocity);
        Gizmos.DrawSphere(transform.position + guideVelocity, 0.1f);
    }
}
