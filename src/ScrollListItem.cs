/*
 * One entry of a ScrollList. Init stores the data index, renames the object to the 1-based index,
 * and calls Load for non-negative indices. Load and Unload are empty hooks for subclasses.
 */
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class ScrollListItem : MonoBehaviour {
    public int index;
    private RectTransform _rectTransform;
    private CanvasGroup _canvasGroup;

    public RectTransform rectTransform {
        get { return _rectTransform ?? (_rectTransform = (RectTransform)transform); }
    }

    public CanvasGroup canvasGroup {
        get { return _canvasGroup ?? (_canvasGroup = GetComponent<CanvasGroup>()); }
    }

    public void Init(int index) {
        this.index = index;
        name = (index + 1).ToString();
        if (index >= 0) {
            Load();
        }
    }

    public virtual void Load() {

    }

    public virtual void Unload() {

    }
}
