/*
 * Turns Unity's lifecycle callbacks into inspector-wired events: Awake, Start, OnEnable, OnDisable
 * and OnDestroy each invoke their matching serialized UnityEvent with no arguments.
 */
using UnityEngine;
using UnityEngine.Events;

public class BehaviourHandler : BaseHandler 
{
    #region Unity Event

    #region On Awake
    [SerializeField]
    private UnityEvent onAwake = new UnityEvent();
    #endregion

    #region On Start
    [SerializeField]
    private UnityEvent onStart= new UnityEvent();
    #endregion

    #region On Enable
    [SerializeField]
    private UnityEvent onEnable = new UnityEvent();
    #endregion

    #region On Disable
    [SerializeField]
    private UnityEvent onDisable = new UnityEvent();
    #endregion

    #region On Destroy
    [SerializeField]
    private UnityEvent onDestroy = new UnityEvent();
    #endregion

    #endregion

    #region Unity Callback

    #region Awake
    /// <summary>
    /// Unity runs Awake before OnEnable, and Start later, before the first frame the component is
    /// enabled, so onAwake listeners precede onEnable ones.
    /// </summary>
    private void Awake()
    {
        onAwake.Invoke();
    }
    #endregion

    #region Start
    private void Start()
    {
        onStart.Invoke();
    }
    #endregion

    #region On Enable
    private void OnEnable()
    {
        onEnable.Invoke();
    }
    #endregion

    #region On Disable
    private void OnDisable()
    {
        onDisable.Invoke();
    }
    #endregion

    #region On Destroy
    /// <summary>
    /// Also fires when DestroySelf removes this component.
    /// </summary>
    private void OnDestroy()
    {
        onDestroy.Invoke();
    }
    #endregion
    #endregion
}
