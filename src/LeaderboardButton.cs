/*
 * Clicking asks the SocialManager instance to show leaderboards.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class LeaderboardButton : SimpleButton
{
	public override void OnClick()
	{
		BaseManager<SocialManager>.instance.ShowLeaderboards();
	}
}
