/*
 * Clicking toggles AudioManager.muteMusic and shows the off sprite while muted and the on sprite
 * otherwise. Awake registers the listener through the base first, then matches the icon to the
 * current state.
 */
using UnityEngine;
using UnityEngine.UI;


public class MusicButton : SimpleButton 
{
	public Sprite on;
	public Sprite off;
	public Image icon;
	
	protected override void Awake()
	{
		base.Awake();
		UpdateIcon();
	}
	
	public override void OnClick()
	{
		BaseManager<AudioManager>.instance.muteMusic = !BaseManager<AudioManager>.instance.muteMusic;
		UpdateIcon();
	}
	
	private void UpdateIcon()
	{
		icon.sprite = BaseManager<AudioManager>.instance.muteMusic ? off : on;
	}
}
