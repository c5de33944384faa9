/*
 * Invokes the serialized onDelay event once, after the number of seconds passed to InvokeDelay.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 最简洁的Delay器
/// </summary>
public class DelayHandler : BaseHandler 
{
    #region Unity Event

    #region On Delay

    [SerializeField]
    private UnityEvent onDelay = new UnityEvent();
    #endregion


    #endregion

    #region Invoke Delay
    [Beebyte.Obfuscator.SkipRename]
    public void InvokeDelay(float delay)
    {
        // MonoBehaviour.Invoke finds OnDelay by name, so renaming that method breaks this call;
        // each call schedules its own firing.
        Invoke("OnDelay", delay);
    }
    #endregion

    #region OnDelay
    private void OnDelay()
    {
        onDelay.Invoke();
    }

    #endregion
}
