/*
 * Copies world position, rotation and scale from source on enable and, with syncAlways, every
 * frame.
 */
using Facebook.Unity;
using UnityEngine;

public class SyncTransform : MonoBehaviour
{
    public Transform source;
    public bool syncAlways;
    public bool syncPosition;
    public bool syncScale;
    public bool syncRotation;
    
    private void OnEnable()
    {
        Sync();
    }

    private void Update()
    {
        if (syncAlways) Sync();
    }

    public virtual void Sync()
    {
        if (syncPosition) transform.position = source.position;
        if (syncRotation) transform.rotation = source.rotation;
        // Scales local scale by source over own lossy scale, so with per-component Multiple and
        // Divide, local 1, own lossy 2 and source lossy 4 give local 2.
        if (syncScale) transform.localScale = transform.localScale.Multiple(source.lossyScale).Divide(transform.lossyScale);
    }
}
