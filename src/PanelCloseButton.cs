/*
 * Acts on the nearest Panel on this object or its parents: Close when closeOnly is set, Cancel
 * otherwise, and nothing if none is found.
 */
using UnityEngine;

public class PanelCloseButton : SimpleButton 
{
	public bool closeOnly;

	public override void OnClick()
	{
		var panel = GetComponentInParent<Panel>();
		if (panel != null)
		{
			if ( closeOnly )
			{
				panel.Close();
			}
			else
			{
				panel.Cancel();
			}
		}
	}
}
