/*
 * Clicking asks the SocialManager instance to show achievements.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AchievementButton : SimpleButton
{
	public override void OnClick()
	{
		BaseManager<SocialManager>.instance.ShowAchievements();
	}
}
