using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 触摸控制器
/// </summary>
public class TouchMoveRigidBody2D : MonoBehaviour
{
    #region Member
    /// <summary>
    /// 滑动模式
    /// </summary>
    public enum Mode
    {
        Both,
        Horizontal,
        Vertical,
    }

    /// <summary>
    /// 目标
    /// </summary>
    public Rigidbody2D target;

    /// <summary>
    /// 初始速度
    /// </summary>
    public Vector2 initVelocity = Vector2.zero;

    /// <summary>
    /// 速度
    /// </summary>
    public float speed = 1;

    /// <summary>
    /// 移动偏移量（灵敏度）
    /// </summary>
    public float touchSlop = 0.001f;

    /// <summary>
    /// 滑动模式
    /// </summary>
    public Mode mode = Mode.Both;

    #region Member Event

    #region Start Drag
    [System.Serializable]
    public class TouchDownEvent : UnityEvent<Vector2> { }
    #endregion

    #region Drag
    [System.Serializable]
    public class TouchMoveEvent : UnityEvent<Vector2> { }
    #endregion

    #region End Drag 
    [System.Serializable]
    public class TouchUpEvent : UnityEvent<Vector2> { };
    #endregion
    #endregion

    #region Event

    /// <summary>
    /// 触点事件，触摸屏上刚按时
    /// </summary>
    public TouchDownEvent onTouchDown;


    /// <summary>
    /// 触点事件， 屏幕上拖动时
    /// </summary>
    public TouchMoveEvent onTouchMove;


    /// <summary>
    /// 触点事件， 触摸屏上离开时
    /// </summary>
    public TouchUpEvent onTouchUp;

    /// <summary>
    /// 触点
    /// </summary>
    private Vector2 touchPos;

    /// <summary>
    /// 上一次坐标
    /// </summary>
    private Vector2 lastPos;
    #endregion

    #endregion

    #region Unity Event
    private void Awake()
    {
        // target must be assigned in the inspector; Awake dereferences it and applies initVelocity
        // once.
        target.velocity = initVelocity;
    }

    private void Update()
    {
        touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            lastPos = touchPos;

            if (onTouchDown != null)
            {
                onTouchDown.Invoke(touchPos);
            }
        }
        else if (Input.GetMouseButton(0))
        {
            // Pointer movement since the previous frame, as lastPos is refreshed at the end of each
            // Update.
            Vector2 offset = touchPos - lastPos;

            switch (mode)
            {
                case Mode.Horizontal:
                    // Dividing by deltaTime gives the velocity that covers the frame's
                    // displacement in one frame. Example: 0.1 units, 0.02 s frame, speed 1 gives 5
                    // units/s. Only x is written.
                    target.velocity = target.velocity.NewX(Mathf.Abs(offset.x) > touchSlop ?offset.x/Time.deltaTime*speed :0);
                    break;
                case Mode.Vertical:
                    // Only y is driven; x keeps whatever physics gave it.
                    target.velocity = target.velocity.NewY(Mathf.Abs(offset.y) > touchSlop ? offset.y / Time.deltaTime * speed : 0);
                    break;

                case Mode.Both:
                    // Below touchSlop the body is stopped outright, so holding the finger still
                    // halts it.
                    target.velocity = offset.magnitude > touchSlop ? offset / Time.deltaTime * speed : Vector2.zero;
                    break;
            }

            if (onTouchMove != null)
            {
                onTouchMove.Invoke(offset);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Release zeroes only the controlled axis, so gravity or other motion on the other
            // axis continues.
            switch (mode)
            {
                case Mode.Horizontal:
                    target.velocity = target.velocity.NewX(0);
                    break;

                case Mode.Vertical:
                    target.velocity = target.velocity.NewY(0);
                    break;

                case Mode.Both:
                    target.velocity =  Vector2.zero;
                    break;
            }
            if (onTouchUp != null)
            {
                onTouchUp.Invoke(touchPos);
            }
        }


        lastPos = touchPos;
    }
    #endregion
}
