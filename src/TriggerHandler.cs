/*
 * Works like the 2D trigger handler, but for 3D physics. OnTriggerEnter, OnTriggerStay and
 * OnTriggerExit forward the other Collider to their own event. They do so only when that
 * collider's layer is in the phase's mask and the phase has not latched.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class TriggerEnterEvent : UnityEvent<Collider> { }

[System.Serializable]
public class TriggerStayEvent : UnityEvent<Collider> { }

[System.Serializable]
public class TriggerExitEvent : UnityEvent<Collider> { }

public class TriggerHandler : BaseHandler
{
    #region Variable

    #region Enter Collision

    public TriggerEnterEvent onTriggerEnter;

    [SerializeField]
    public LayerMask enterLayerMask;

    public bool enterTriggerOnce;

    #endregion

    #region Stay Collision

    public TriggerStayEvent onTriggerStay;

    [SerializeField]
    public LayerMask stayLayerMask;

    public bool stayTriggerOnce;

    #endregion

    #region Exit Collision

    public TriggerExitEvent onTriggerExit;

    [SerializeField]
    public LayerMask exitLayerMask;

    public bool exitTriggerOnce;

    #endregion

    #region Private

    /// <summary>
    /// Only the trigger callbacks below write these; each takes its phase's TriggerOnce value after
    /// a match, so with once set the phase fires a single time per component.
    /// </summary>
    private bool enterTriggered;
    private bool stayTriggered;
    private bool exitTriggered;
    #endregion
    #endregion

    #region Trigger Event

    #region OnTriggerEnter

    private void OnTriggerEnter(Collider collider)
    {
        // The mask check needs the layer's bit: a collider on layer 4 passes only if the mask
        // value includes 16.
        if (!enterTriggered && onTriggerEnter != null && (1 << collider.gameObject.layer & enterLayerMask.value) != 0)
        {
            enterTriggered = enterTriggerOnce;
            onTriggerEnter.Invoke(collider);
        }
    }
    #endregion

    #region onTriggerStay

    private void OnTriggerStay(Collider collider)
    {
        if (!stayTriggered && onTriggerStay != null && (1 << collider.gameObject.layer & stayLayerMask.value) != 0)
        {
            stayTriggered = stayTriggerOnce;
            onTriggerStay.Invoke(collider);
        }
    }
    #endregion

    #region OnTriggerExit

    private void OnTriggerExit(Collider collider)
    {
        // The layer is read at exit time, so a collider whose layer changed after entering is
        // judged by its new layer.
        if (!exitTriggered && onTriggerExit != null && (1 << collider.gameObject.layer & exitLayerMask.value) != 0)
        {
            exitTriggered = exitTriggerOnce;
            onTriggerExit.Invoke(collider);
        }
    }
    #endregion
    #endregion
}
