/*
 * A guide panel whose Yes button awards 100 coins tagged SignIn, reports the Yes click and closes
 * the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

public class TestGuidePanel : Panel
{
    [SerializeField]
    Button yesButton;

    protected override void Awake()
    {
        base.Awake();
        yesButton.onClick.AddListener(OnYes);
    }

    void OnYes()
    {
        // TestGuideStep2 expects the coins to equal exactly the initial amount plus these 100.
        DataManager.instance.EarnCoins(100, "SignIn");
        this.OnClick("Yes");
        Close();
    }
}
