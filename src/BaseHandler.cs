/*
 * Base for handlers; DestroySelf removes this component, leaving its GameObject.
 */
using UnityEngine;

public class BaseHandler : MonoBehaviour
{
    #region Self Destroy
    public virtual void DestroySelf()
    {
        Destroy(this);
    }
    #endregion
}
