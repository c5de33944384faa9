/*
 * Shows one reward's icon, if an icon image is set, and its count text; Unload clears the sprite
 * reference.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardItem : MonoBehaviour
{
    public Image iconImage;
    public Text countText;

    public virtual void Load(IReward reward)
    {
        if (iconImage != null)
        {
            iconImage.sprite = reward.iconSprite;
            iconImage.preserveAspect = true;
        }

        countText.text = reward.countText;
    }

    public virtual void Unload()
    {
        if (iconImage != null)
        {
            iconImage.sprite = null;
        }
    }
}
