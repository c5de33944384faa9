/*
 * An overlay image that rejects raycasts inside any guide highlight, so input there falls through
 * to what lies below.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideMask : Image
{
	public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
	{
		return !Singleton<GuideCanvas>.GetInstance().HitTestHighlights(screenPoint, eventCamera) && base.IsRaycastLocationValid(screenPoint, eventCamera);
	}
}
