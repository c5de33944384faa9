/*
 * Copies size, position and rotation from a source RectTransform onto its own, once each time it
 * is enabled and every frame when syncAlways is set. Each part has its own switch.
 */
using UnityEngine;

public class SyncRectTransform : MonoBehaviour
{
    public RectTransform source;
    public bool syncAlways;
    public bool syncSize;
    public bool syncPosition;
    public bool syncCenter;
    public bool syncRotation;

    private RectTransform rectTransform;
    
    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    private void OnEnable()
    {
        Sync();
    }

    private void Update()
    {
        if (syncAlways) Sync();
    }

    public void Sync()
    {
        if (syncSize) rectTransform.MakeSameSizeAs(source);
        
        if (syncPosition)
        {
            // syncCenter matters only with syncPosition, where it picks matching centers over
            // matching anchors.
            if(syncCenter) rectTransform.MakeSameCenterAs(source);
            else rectTransform.MakeSameAnchorAs(source);
        }

        if (syncRotation) transform.rotation = source.rotation;
    }
}
