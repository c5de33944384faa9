/*
 * Shows a rewarded video. On success it credits EzRemoteConfig.adRewardAmount coins tagged
 * "VideoReward"; on cancel it only logs.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class RewardButton : SimpleButton 
{
	public override void OnClick()
	{
		EzAds.ShowRewardedVideo(() => {
			BaseManager<DataManager>.instance.EarnCoins(EzRemoteConfig.adRewardAmount,"VideoReward");
		}, () => {
			Debug.Log("Watching video ads cancelled.");
		});
	}
}
