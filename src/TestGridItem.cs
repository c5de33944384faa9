/*
 * A scroll list cell that shows its own GameObject name and a thumbnail loaded from
 * Resources/thumbs under that name. Clicking it sets the player's avatar to that thumbnail path.
 * Load adds the click listener and sprite, and Unload removes them as the list reuses cells.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

public class TestGridItem : ScrollListItem
{
    public Text nameText;

    public Image thumbImage;

    public Button button;

    public override void Load()
    {
        base.Load();

        nameText.text = this.name;

        thumbImage.sprite = Resources.Load<Sprite>("thumbs/" + this.name);
        thumbImage.preserveAspect = true;

        // Falls back to a Button on the same GameObject when none is assigned.
        if (button == null)
        {
            button = GetComponent<Button>();
        }

        if (button != null)
        {
            button.onClick.AddListener(OnClick);
        }
    }

    public override void Unload()
    {
        base.Unload();

        if (button != null)
        {
            // Removing the listener here keeps repeated Load calls from stacking click handlers.
            button.onClick.RemoveListener(OnClick);
        }

        if (thumbImage.sprite != null)
        {
            thumbImage.sprite = null;
        }
    }

    void OnClick()
    {
        SocialManager.instance.playerAvatarName.Value = "thumbs/" + this.name;
    }
}
