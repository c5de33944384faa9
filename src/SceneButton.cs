/*
 * Clicking reloads the current scene when reload is set, otherwise it loads targetScene ("Game" by
 * default). Both paths pass useLoadingScreen.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneButton : SimpleButton 
{
	public bool reload;
	public bool useLoadingScreen;
	public string targetScene = "Game";
	
	public override void OnClick()
	{
		if ( reload )
		{
			BaseManager<SceneManager>.instance.ReloadScene( useLoadingScreen );
		}
		else
		{
			BaseManager<SceneManager>.instance.LoadScene( targetScene, useLoadingScreen );
		}
		
	}
}
