/*
 * An overlay image that ignores raycasts itself and only tests whether a screen point lies inside
 * its rectangle.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideHighlight : Image
{
	protected GuideHighlight()
	{
		this.raycastTarget = false;
	}

	public bool HitTest(Vector2 screenPoint, Camera eventCamera)
	{
		return RectTransformUtility.RectangleContainsScreenPoint(base.rectTransform, screenPoint, eventCamera);
	}
}
