using UnityEngine.UI;

/// <summary>
/// Offers a revive for a rewarded video; giving up ends the game.
/// </summary>
public class RevivePanel : Panel
{
    public Button reviveButton;
    public Button giveUpButton;

    protected override void Awake()
    {
        base.Awake();
        reviveButton.onClick.AddListener(Revive);
        giveUpButton.onClick.AddListener(GiveUp);
    }

    private void Revive()
    {
        OnClick("Revive");
        EzAds.ShowRewardedVideo(Close, null);
    }

    private void GiveUp()
    {
        OnClick("GiveUp");
        Close();
        GameManager.instance.GameOver();
    }
}
