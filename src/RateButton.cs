/*
 * Logs a "Rate" analytics event tagged with the current scene and "Click", then calls
 * RateManager.GotoRate.
 */
using UnityEngine;

public class RateButton : SimpleButton 
{
	public override void OnClick()
	{
		EzAnalytics.LogEvent( "Rate", BaseManager<SceneManager>.instance.currentScene, "Click" );
		BaseManager<RateManager>.instance.GotoRate();
	}
}
