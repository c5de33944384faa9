/*
 * Clicking opens the panel named panelName; a null or empty name does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenPanelButton : SimpleButton 
{
	public string panelName;
	
	public override void OnClick()
	{
		if (!string.IsNullOrEmpty(panelName))
		{
			Panel.Open(panelName);
		}
	}
}
