/*
 * Forwards Unity's mouse-down, drag and up messages for this object's collider to serialized
 * events; mouseDisabled can mute all three.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 鼠标触点控制器
/// </summary>
public class MouseHandler : BaseHandler
{
    #region Unity Event

    #region On Mouse Down

    [SerializeField]
    private UnityEvent onMouseDown = new UnityEvent();
    #endregion

    #region On Mouse Drag

    [SerializeField]
    private UnityEvent onMouseDrag= new UnityEvent();
    #endregion

    #region On Mouse Up

    [SerializeField]
    private UnityEvent onMouseUp = new UnityEvent();
    #endregion

    #endregion

    #region Properties

    /// <summary>
    /// 鼠标是否禁用
    /// </summary>
    public bool mouseDisabled { get; set; }

    #endregion

    #region Mouse Event

    #region On Mouse Down
    /// <summary>
    /// Unity sends this on a press over the collider; OnMouseDrag follows each frame the button
    /// stays held, and OnMouseUp follows on release.
    /// </summary>
    public void OnMouseDown()
    {
        // mouseDisabled starts false, so events fire until something sets it.
        if (!mouseDisabled)
        {
            onMouseDown.Invoke();
        }
    }
    #endregion

    #region On Mouse Drag
    public void OnMouseDrag()
    {
        if (!mouseDisabled)
        {
            onMouseDrag.Invoke();
        }
    }
    #endregion

    #region On Mouse Up
    public void OnMouseUp()
    {
        if (!mouseDisabled)
        {
            onMouseUp.Invoke();
        }
    }
    #endregion
    #endregion
}
