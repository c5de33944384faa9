/*
 * Pools SaleWoolGainText objects and maps a life rate to a point between two UI anchors, eased by
 * a sine curve.
 */
using UnityEngine;

public class SaleWoolGainTextPool : EzPool<SaleWoolGainText, SaleWoolGainTextPool> {
    [SerializeField]
    private RectTransform startPos;
    [SerializeField]
    private RectTransform endPos;

    public Vector3 GetPositionByLifeRate(float lifeRate) {
        // The sine makes the movement fast at first and slow at the end; a rate of 0.5 gives
        // sin(pi/4), about 0.71 of the way.
        return Vector3.Lerp(startPos.position, endPos.position, Mathf.Sin(lifeRate * Mathf.PI / 2));
    }
}
