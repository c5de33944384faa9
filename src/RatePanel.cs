using UnityEngine.UI;

/// <summary>
/// Asks for a rating; the rate button goes to the store through RateManager.
/// </summary>
public class RatePanel : Panel
{
    public Button rateButton;

    protected override void Awake()
    {
        base.Awake();
        rateButton.onClick.AddListener(Rate);
    }

    private void Rate()
    {
        Close();
        RateManager.instance.GotoRate();
    }
}
