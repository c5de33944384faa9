/*
 * Works like the 2D collision handler, but for 3D physics. OnCollisionEnter, Stay and Exit each
 * invoke their own event with the Collision, but only when the other object's layer is in that
 * phase's mask. If that phase's once-flag is set, they also fire only on its first match.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class CollisionEnterEvent : UnityEvent<Collision> { }

[System.Serializable]
public class CollisionStayEvent : UnityEvent<Collision> { }

[System.Serializable]
public class CollisionExitEvent : UnityEvent<Collision> { }

public class CollisionHandler : BaseHandler
{
    #region Variable
    #region Enter Collision

    public CollisionEnterEvent onCollisionEnter;

    [SerializeField]
    public LayerMask enterLayerMask;

    public bool enterTriggerOnce;

    #endregion

    #region Stay Collision

    public CollisionStayEvent onCollisionStay;

    [SerializeField]
    public LayerMask stayLayerMask;

    public bool stayTriggerOnce;

    #endregion

    #region Exit Collision

    public CollisionExitEvent onCollisionExit;

    [SerializeField]
    public LayerMask exitLayerMask;

    public bool exitTriggerOnce;

    #endregion

    #region Private

    /// <summary>
    /// Latched from the once-flags; because only the handlers below write them, a latched phase
    /// stays silent until this component is destroyed.
    /// </summary>
    private bool enterTriggered;
    private bool stayTriggered;
    private bool exitTriggered;

    #endregion

    #endregion

    #region Collision Squence

    #region OnCollisionEnter

    private void OnCollisionEnter(Collision collision)
    {
        // Example: an object on layer 3 is tested against mask value 8 (1 << 3).
        if (!enterTriggered && onCollisionEnter != null && (1 << collision.gameObject.layer & enterLayerMask.value) != 0)
        {
            enterTriggered = enterTriggerOnce;
            onCollisionEnter.Invoke(collision);
        }
    }
    #endregion

    #region onCollisionStay

    private void OnCollisionStay(Collision collision)
    {
        // Stay arrives every physics step while contact lasts, so without stayTriggerOnce a
        // matching contact invokes the event each step.
        if (!stayTriggered && onCollisionStay != null && (1 << collision.gameObject.layer & stayLayerMask.value) != 0)
        {
            stayTriggered = stayTriggerOnce;
            onCollisionStay.Invoke(collision);
        }
    }
    #endregion

    #region OnCollisionExit

    private void OnCollisionExit(Collision collision)
    {
        if (!exitTriggered && onCollisionExit != null && (1 << collision.gameObject.layer & exitLayerMask.value) != 0)
        {
            exitTriggered = exitTriggerOnce;
            onCollisionExit.Invoke(collision);
        }
    }
    #endregion
    #endregion
}
