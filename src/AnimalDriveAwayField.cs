/*
 * Pushes animals out of a trigger field split into slicePizzaPieceCount equal sectors around its
 * forward axis. An animal is driven along the center line of the sector it sits in, harder near
 * the middle of the field and softer toward the rim. Entering plays a scale pulse and a push,
 * staying pushes again on a countdown, and the click audio plays once per enable. Update points
 * the field along the direction it has moved, sampled every few frames.
 */
using UnityEngine;

public class AnimalDriveAwayField : MonoBehaviour
{
    [SerializeField] private int maxStayCheckInterval = 35;
    [SerializeField] private float minSpeedMultiplier = 1f;
    [SerializeField] private float maxSpeedMultiplier = 3f;
    [SerializeField] private float centerMaxSpeedRate = 0.2f;
    [SerializeField] private int slicePizzaPieceCount = 8;
    [SerializeField] private int maxRefreshRotationCount = 15;
    [SerializeField] private float minRefreshRotationDiff = 0.2f;
    [SerializeField] private float maxRefreshRotationDiff = 2f;
    
    /// <summary>
    /// Shared by every collider in the field: each OnTriggerStay call uses up one count, and only
    /// the call that finds it below zero pushes its animal.
    /// </summary>
    private int stayCheckTimes = 0;
    private int refreshInterval = 100;
    private int remainRefreshRotationCount;
    private Vector3 lastPosition;
    private int remainRefresh;
    private bool havePlayDriveAnimalAudio;
    
    private void OnTriggerEnter(Collider other)
    {
        SetColliderTurn(other);
        SetColliderScale(other);
        
        if (!havePlayDriveAnimalAudio)
        {
            havePlayDriveAnimalAudio = true;
            
            BaseManager<CurrentMapFarmFactorySkillManager>.instance.PlaySequenceClickAudioStrAtCurrentMap();
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if ((--stayCheckTimes) < 0)
        {
            stayCheckTimes = maxStayCheckInterval;

            SetColliderTurn(other);

            if (!havePlayDriveAnimalAudio)
            {
                havePlayDriveAnimalAudio = true;
            
                BaseManager<CurrentMapFarmFactorySkillManager>.instance.PlaySequenceClickAudioStrAtCurrentMap();
            }
        }
    }

    private void SetColliderTurn(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Animal"))
        {
            float rateInTargetDirection;
            var direction = GetDriveAwayDirection(other.transform.position - transform.position, out rateInTargetDirection);
            var speed = GetSpeedMultiplierFromRate(rateInTargetDirection);
            
            other.GetComponent<Animal>().TurnToDirectionAndAddForceWithInterpolation(direction, speed);
        }
    }
    
    private void SetColliderScale(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Animal"))
        {
            other.GetComponent<Animal>().SetDriveAwayScale();
        }
    }

    /// <summary>
    /// A linear map from rate to multiplier, then clamped: a rate equal to centerMaxSpeedRate gives
    /// maxSpeedMultiplier, and a rate of cos(pi / pieces), the value at the rim on a sector
    /// boundary, gives minSpeedMultiplier. With 8 pieces, 0.2, 1 and 3, rateUpper is about 0.924,
    /// and a rate of 0.562 gives 2.
    /// </summary>
    private float GetSpeedMultiplierFromRate(float rate)
    {
        var rateUpper = Mathf.Cos(Mathf.PI / slicePizzaPieceCount);
        var speedUpper = maxSpeedMultiplier;
        var speedLower = minSpeedMultiplier;

        var value = (rate - centerMaxSpeedRate) / (rateUpper - centerMaxSpeedRate) * (speedLower - speedUpper) + speedUpper; 
        return Mathf.Clamp(value, minSpeedMultiplier, maxSpeedMultiplier);
    }

    private Vector3 GetDriveAwayDirection(Vector3 worldDiff, out float rateInTargetDirection)
    {
        // The animal's signed angle from the field's forward, in [-180, 180].
        float vecDegree = Vector3.SignedAngle(transform.forward, worldDiff, Vector3.up);
        var fieldRotation = transform.rotation.eulerAngles.y;
        
        // Kept when vecDegree lies past the last boundary, which is the rear sector.
        float diffDegree = -180;
        // Boundaries sit at pieceStart + k * pieceSize around forward; the first boundary above
        // vecDegree picks the sector, and diffDegree becomes that sector's center. With 8 pieces
        // the boundaries run -157.5, -112.5 and so on up to 157.5, so an angle of 100 falls before
        // 112.5 and is pushed at 90.
        for (int i = 0; i < slicePizzaPieceCount; i++)
        {
            var pieceStart = 180f / slicePizzaPieceCount;
            var pieceSize = 360f / slicePizzaPieceCount;
            var pieceRotation = pieceStart + (i - Mathf.Floor(slicePizzaPieceCount / 2)) * pieceSize;

            if (vecDegree < pieceRotation)
            {
                diffDegree = pieceRotation - pieceStart;
                break;
            }
        }
        
        float targetDegree = diffDegree + fieldRotation;
        
        Vector3 direction = new Vector3(Mathf.Sin(Mathf.Deg2Rad * targetDegree), 0f, Mathf.Cos(Mathf.Deg2Rad * targetDegree));
        float angle = Vector3.SignedAngle(worldDiff, direction, Vector3.up);
        // Projection of the offset onto the push direction as a fraction of the field radius,
        // where the radius is taken as half the x scale.
        rateInTargetDirection = worldDiff.magnitude / (transform.localScale.x / 2f) * Mathf.Cos(Mathf.Deg2Rad * angle);
        return direction;
    }
    
    private void Update()
    {
        // Moves shorter than minRefreshRotationDiff or longer than maxRefreshRotationDiff leave
        // the rotation alone; lastPosition is updated either way.
        if ((--remainRefreshRotationCount) <= 0)
        {
            remainRefreshRotationCount = maxRefreshRotationCount;
            var distance = Vector3.Distance(lastPosition, transform.position);
            if (distance >= minRefreshRotationDiff && distance <= maxRefreshRotationDiff)
            {
                transform.rotation = Quaternion.LookRotation(transform.position - lastPosition);
            }
            lastPosition = transform.position;
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        var size = transform.localScale.x;
        var fieldRotation = transform.rotation.eulerAngles.y;
        
        for (int i = 0; i < slicePizzaPieceCount; i++)
        {
            var pieceStart = Mathf.PI / slicePizzaPieceCount;
            var pieceSize = Mathf.PI * 2 / slicePizzaPieceCount;
            // Converts each boundary to an angle from +X for the (cos, sin) form; the boundaries
            // are symmetric about forward, so the drawn lines match the sectors used in
            // GetDriveAwayDirection.
            var pieceRotation = pieceStart + (i - Mathf.Floor(slicePizzaPieceCount / 2)) * pieceSize - fieldRotation * Mathf.Deg2Rad + Mathf.PI / 2f;
            
            Vector3 direction = new Vector3(Mathf.Cos(pieceRotation), 0f, Mathf.Sin(pieceRotation));
            Gizmos.DrawLine(transform.position, transform.position + direction * size / 2f);
        }
        Gizmos.color = Color.red;
        Gizmos.DrawLine(lastPosition, transform.position);
        Gizmos.DrawSphere(lastPosition, 0.05f);
    }

    private void OnEnable()
    {
        // Lets the drive audio play again after each activation.
        havePlayDriveAnimalAudio = false;
    }
}
