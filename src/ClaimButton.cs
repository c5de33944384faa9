/*
 * Calls Claim with reason on each reward, either directly or by handing Claim to RewardPanel.Open
 * with the rewards when useRewardPanel is set (the default).
 */
using UnityEngine;
using UnityEngine.UI;

public class ClaimButton : SimpleButton
{
	public ClaimableReward[] rewards;
	public string reason;
	public bool useRewardPanel = true;

	public override void OnClick()
	{
		if ( useRewardPanel )
		{
			RewardPanel.Open( Claim, rewards );
		}
		else
		{
			Claim();
		}
	}

	private void Claim()
	{
		foreach (var reward in rewards)
		{
			reward.Claim( reason );
		}
	}
}
