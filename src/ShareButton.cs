/*
 * Clicking asks the SocialManager instance to share.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareButton : SimpleButton
{
	public override void OnClick()
	{
		BaseManager<SocialManager>.instance.Share();
	}
}
