/*
 * Clicking opens url with Application.OpenURL and skips a null or empty url.
 */
using UnityEngine;
using UnityEngine.UI;

public class GotoUrlButton : SimpleButton 
{
	public string url;
	
	public override void OnClick()
	{
		if (!string.IsNullOrEmpty(url))
		{
			Application.OpenURL(url);
		}
	}
}
