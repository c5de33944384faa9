/*
 * A scroll list row that shows its name and a set of thumbnails. The row index picks a consecutive
 * block of numbered sprites from Resources/thumbs. Thumbnails with no matching sprite are hidden,
 * and Unload clears the sprite references.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

public class TestListItem : ScrollListItem
{
    public Text nameText;

    public Transform thumbsTransform;

    Image[] thumbs;

    void Awake()
    {
        thumbs = thumbsTransform.GetComponentsInChildren<Image>();
    }

    public override void Load()
    {
        base.Load();

        nameText.text = this.name;

        for (int i = 0; i < thumbs.Length; i ++)
        {
            // Sprites are numbered from 1, so with 4 thumbs row 2 loads thumbs/9 through
            // thumbs/12.
            int thumbIndex = this.index * thumbs.Length + i;
            Sprite sprite = Resources.Load<Sprite>("thumbs/" + (thumbIndex + 1));
            thumbs[i].sprite = sprite;
            thumbs[i].gameObject.SetActive(sprite != null);
        }
    }

    public override void Unload()
    {
        base.Unload();

        for (int i = 0; i < thumbs.Length; i++)
        {
            thumbs[i].sprite = null;
        }
    }
}
