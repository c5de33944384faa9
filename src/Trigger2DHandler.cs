/*
 * Raises inspector-assigned events from 2D trigger overlaps. OnTriggerEnter2D, Stay2D and Exit2D
 * each check their own layer mask against the other collider's layer, and their own once-latch. If
 * both pass, they hand the Collider2D to their event.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 触点器类
/// </summary>

[System.Serializable]
public class TriggerEnter2DEvent : UnityEvent<Collider2D> { }

[System.Serializable]
public class TriggerStay2DEvent : UnityEvent<Collider2D> { }

[System.Serializable]
public class TriggerExit2DEvent : UnityEvent<Collider2D> { }

public class Trigger2DHandler : BaseHandler
{
    #region Variable

    #region Enter Collision

    public TriggerEnter2DEvent onTriggerEnter2D;

    [SerializeField]
    public LayerMask enterLayerMask;

    public bool enterTriggerOnce;

    #endregion

    #region Stay Collision

    public TriggerStay2DEvent onTriggerStay2D;

    [SerializeField]
    public LayerMask stayLayerMask;

    public bool stayTriggerOnce;

    #endregion

    #region Exit Collision

    public TriggerExit2DEvent onTriggerExit2D;

    [SerializeField]
    public LayerMask exitLayerMask;

    public bool exitTriggerOnce;

    #endregion

    #region Private

    /// <summary>
    /// Each latch copies its TriggerOnce setting when its event fires; once true, that phase never
    /// fires again from this component.
    /// </summary>
    private bool enterTriggered;
    private bool stayTriggered;
    private bool exitTriggered;

    #endregion

    #endregion

    #region Trigger 2D Event

    #region OnTriggerEnter2D

    private void OnTriggerEnter2D(Collider2D collider)
    {
        // Tests (1 << layer) & mask: layer 0 checks value 1, layer 5 checks value 32, and a mask
        // with no bits set passes nothing.
        if (!enterTriggered && onTriggerEnter2D != null && (1 << collider.gameObject.layer & enterLayerMask.value) != 0)
        {
            // The latch is set before Invoke, so it holds even if a listener throws.
            enterTriggered = enterTriggerOnce;
            onTriggerEnter2D.Invoke(collider);
        }
    }
    #endregion

    #region onTriggerStay2D

    private void OnTriggerStay2D(Collider2D collider)
    {
        // Called repeatedly while the overlap lasts; leave stayTriggerOnce off to receive every
        // call.
        if (!stayTriggered && onTriggerStay2D != null && (1 << collider.gameObject.layer & stayLayerMask.value) != 0)
        {
            stayTriggered = stayTriggerOnce;
            onTriggerStay2D.Invoke(collider);
        }
    }
    #endregion

    #region OnTriggerExit2D

    private void OnTriggerExit2D(Collider2D collider)
    {
        if (!exitTriggered && onTriggerExit2D != null && (1 << collider.gameObject.layer & exitLayerMask.value) != 0)
        {
            exitTriggered = exitTriggerOnce;
            onTriggerExit2D.Invoke(collider);
        }
    }
    #endregion

    #endregion
}
