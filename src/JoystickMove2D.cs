/*
 * Moves an object from the cross-platform Horizontal and Vertical axes. It moves through a
 * Rigidbody2D's velocity when one is assigned, or else by shifting the transform, and can also
 * turn the object toward the movement.
 */
using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// 锁定移动器（面朝右方向）
/// </summary>
public class JoystickMove2D : MonoBehaviour
{
    /// <summary>
    /// 移动速度
    /// </summary>
    public float moveSpeed = 4.0f;

    /// <summary>
    /// 转动速度 
    /// </summary>
    public float turnSpeed = 18f;

    /// <summary>
    /// 面朝角度
    /// </summary>
    public float faceAngle = 0;

    /// <summary>
    /// 是否启动自动转向
    /// </summary>
    public bool rotateEnabled = false;

    /// <summary>
    /// 面朝右方向的角度
    /// </summary>
    private float angle;

    /// <summary>
    /// 目标角度
    /// </summary>
    private float targetAngle;

    /// <summary>
    /// 2D刚体引用
    /// </summary>
    public Rigidbody2D body2D;

    void Start()
    {
    }

    void Update()
    {
        float horizontal = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
        float vertical = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");

        MoveBy(new Vector2(horizontal, vertical));
    }

    /// <summary>
    /// 移动方向
    /// </summary>
    /// <param name="direction">Direction.</param>
    public void MoveBy(Vector2 direction)
    {
        // Zero input leaves angle unchanged and zeroes a body's velocity; the transform path needs
        // no stop because it moves only when there is input.
        if (direction.magnitude > 0)
        {
            targetAngle = direction.Angle() - faceAngle;
            // LerpAngle clamps t to 0..1 and turns the short way round: at 0.02 s and turnSpeed
            // 18, t is 0.36, so each frame covers 36% of the remaining turn.
            angle = Mathf.LerpAngle(angle, targetAngle, Time.deltaTime * turnSpeed);

            if (body2D != null)
            {
                // Normalizing discards stick magnitude, so any tilt gives full moveSpeed: (0.3,
                // 0.4) becomes (0.6, 0.8), times 4 gives (2.4, 3.2).
                body2D.velocity = direction.normalized * moveSpeed;

                if (rotateEnabled)
                {
                    body2D.rotation = angle;
                }
            }
            else
            {
                transform.position += direction.normalized.ToV3() * moveSpeed * Time.deltaTime;

                if (rotateEnabled)
                {
                    transform.localEulerAngles = transform.localEulerAngles.NewZ(angle);
                }
            }
        }
        else
        {
            if (body2D != null)
            {
                body2D.velocity = Vector2.zero;
            }
        }
    }
}
