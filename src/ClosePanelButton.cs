/*
 * Clicking closes the panel named panelName; a null or empty name does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClosePanelButton : SimpleButton 
{
	public string panelName;
	
	public override void OnClick()
	{
		if (!string.IsNullOrEmpty(panelName))
		{
			Panel.Close(panelName);
		}
	}
}
