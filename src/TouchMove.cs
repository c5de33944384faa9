/*
 * Drags a target transform by the mouse pointer's world-space movement, clamped inside a limit
 * rectangle. Start resolves the target, the limit and an optional shrink by the target's collider.
 * Update then moves the target each frame by the pointer's offset in the chosen axes and raises
 * down, move and up events. lastPos carries the pointer position between frames.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 触控移动器
/// </summary>
public class TouchMove : MonoBehaviour
{

    #region Member

    #region Member Event

    #region Start Drag
    [System.Serializable]
    public class TouchDownEvent : UnityEvent<Vector3> { }
    #endregion

    #region Drag
    [System.Serializable]
    public class TouchMoveEvent : UnityEvent<Vector3> { }
    #endregion

    #region End Drag 
    [System.Serializable]
    public class TouchUpEvent : UnityEvent<Vector3> { };
    #endregion
    #endregion

    #region Enum
    public enum Mode
    {
        Both,
        Horizontal,
        Vertical,
    }
    #endregion

    /// <summary>
    /// 目标
    /// </summary>
    public Transform target;

    /// <summary>
    /// 限制
    /// </summary>
    public Rect limitRect;

    /// <summary>
    /// 移动偏移量（灵敏度）
    /// </summary>
    public float touchSlop = 0.01f;

    /// <summary>
    /// 触点
    /// </summary>
    private Vector3 touchPos;

    /// <summary>
    /// 上一次坐标
    /// </summary>
    private Vector3 lastPos;

    /// <summary>
    /// 检测目标碰撞体尺寸
    /// </summary>
    public bool checkTargetColliderBounds;

    /// <summary>
    /// 滑动模式
    /// </summary>
    public Mode mode = Mode.Both;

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
    #endregion

    #region Unity Event
    private void Start()
    {
        if (target == null)
        {
            target = transform;
        }
        // A zero-width or zero-height limit counts as unset and becomes the rect returned for the
        // main camera's screen; this must precede the collider step, which shrinks whatever limit
        // results.
        if ((limitRect.width == 0 || limitRect.height == 0))
        {
            limitRect = Camera.main.GetScreenWorldRect();
        }

        if (checkTargetColliderBounds)
        {
            Collider2D collider2D = target.GetComponent<Collider2D>();

            if (collider2D != null)
            {
                // Negative half the collider's size is passed as the zoom edge; for example, a 2
                // by 1 collider gives (-1, -0.5).
                Vector2 zoomEdge = -collider2D.bounds.size / 2;
                limitRect = limitRect.GetZoomed(zoomEdge);
            }
            else
            {
                // Only reached without a Collider2D; with neither collider the limit stays as it
                // is.
                Collider collider = target.GetComponent<Collider>();

                if (collider != null)
                {
                    Vector2 zoomEdge = -collider.bounds.size / 2;
                    limitRect = limitRect.GetZoomed(zoomEdge);
                }
            }
        }
    }

    private void Update()
    {
        // Camera.main must be set, here and in Start's limit fallback.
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
            Vector3 offset = touchPos - lastPos;

            switch (mode)
            {
                case Mode.Horizontal:
                    // Slop is tested per frame against that frame's offset, so a drag slower than
                    // 0.01 units per frame leaves the target still.
                    target.position = (Mathf.Abs(offset.x) > touchSlop) ?
                    target.position.OffsetX(offset.x).Clamp(limitRect.ToBounds()) : target.position;
                    break;

                case Mode.Vertical:
                    target.position = (Mathf.Abs(offset.y) > touchSlop) ?
                    target.position.OffsetY(offset.y).Clamp(limitRect.ToBounds()) : target.position;
                    break;

                case Mode.Both:
                    target.position = (offset.magnitude > touchSlop) ?
                    (target.position + offset).Clamp(limitRect.ToBounds()) : target.position;
                    break;
            }

            if (onTouchMove != null)
            {
                // Move listeners get the frame's offset, while down and up listeners get the world
                // position.
                onTouchMove.Invoke(offset);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (onTouchUp != null)
            {
                onTouchUp.Invoke(touchPos);
            }
        }


        // Updating every frame, even with no button held, makes each held frame's offset the
        // movement since the previous frame.
        lastPos = touchPos;
    }
    #endregion
}
