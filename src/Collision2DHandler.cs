/*
 * Forwards 2D collision callbacks to inspector-assigned events, filtered by layer. Enter, stay and
 * exit each own an event, a layer mask and a once-flag. Each callback fires its event only when
 * the other object's layer bit is in that phase's mask, and only the first time if the once-flag
 * is set.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class CollisionEnter2DEvent : UnityEvent<Collision2D> { }

[System.Serializable]
public class CollisionStay2DEvent : UnityEvent<Collision2D> { }

[System.Serializable]
public class CollisionExit2DEvent : UnityEvent<Collision2D> { }

public class Collision2DHandler : BaseHandler
{
    #region Variable

    #region Enter Collision

    public CollisionEnter2DEvent onCollisionEnter2D;

    [SerializeField]
    public LayerMask enterLayerMask;

    public bool enterTriggerOnce;

    #endregion

    #region Stay Collision

    public CollisionStay2DEvent onCollisionStay2D;

    [SerializeField]
    public LayerMask stayLayerMask;

    public bool stayTriggerOnce;

    #endregion

    #region Exit Collision

    public CollisionExit2DEvent onCollisionExit2D;

    [SerializeField]
    public LayerMask exitLayerMask;

    public bool exitTriggerOnce;

    #endregion

    #region Private

    /// <summary>
    /// Copied from the matching TriggerOnce flag each time an event fires; once true, nothing here
    /// clears them, so that phase stays silent for this component's life.
    /// </summary>
    private bool enterTriggered;
    private bool stayTriggered;
    private bool exitTriggered;

    #endregion

    #endregion

    #region Collision Equence

    #region OnCollisionEnter

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Shift binds tighter than &, so this tests one bit of the mask: layer 8 gives 256, which
        // passes only if the mask has bit 8; an empty mask blocks every layer.
        if (!enterTriggered && onCollisionEnter2D != null && (1 << collision.gameObject.layer & enterLayerMask.value) != 0)
        {
            enterTriggered = enterTriggerOnce;
            onCollisionEnter2D.Invoke(collision);
        }
    }
    #endregion

    #region onCollisionStay

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (!stayTriggered && onCollisionStay2D != null && (1 << collision.gameObject.layer & stayLayerMask.value) != 0)
        {
            stayTriggered = stayTriggerOnce;
            onCollisionStay2D.Invoke(collision);
        }
    }
    #endregion

    #region OnCollisionExit

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (!exitTriggered && onCollisionExit2D != null && (1 << collision.gameObject.layer & exitLayerMask.value) != 0)
        {
            exitTriggered = exitTriggerOnce;
            onCollisionExit2D.Invoke(collision);
        }
    }
    #endregion

    #endregion
}
