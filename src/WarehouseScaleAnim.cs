/*
 * Plays a one-shot scale pulse on this object. PlayScaleAnim starts a coroutine only when none is
 * running. Over duration seconds the uniform scale rises from minScale to maxScale and back along
 * half a sine wave, then snaps to minScale and clears the handle so the pulse can play again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class WarehouseScaleAnim : Singleton<WarehouseScaleAnim>
{
    [SerializeField]
    private float minScale;
    [SerializeField]
    private float maxScale;
    [SerializeField]
    private float duration;
    private Coroutine coroutine;
    public void PlayScaleAnim()
    {
        if (coroutine == null)
        {
            coroutine = StartCoroutine(ScaleWithDuration(duration));
        }
    }
    IEnumerator ScaleWithDuration(float duration)
    {
        float startTime = Time.time;
        while (startTime + duration > Time.time)
        {
            // Halfway through, sin(π/2) = 1 gives maxScale; at both ends the sine is 0, giving
            // minScale.
            transform.localScale = Vector3.one * ((maxScale - minScale) * Mathf.Sin((Time.time - startTime) / duration * Mathf.PI) + minScale);
            yield return new WaitForEndOfFrame();
        }
        transform.localScale = Vector3.one * (minScale);
        coroutine = null;
    }
}
