/*
 * Draws the tutorial overlay. Show activates the canvas, places a pooled GuideHighlight over each
 * target at the same size, and parents an optional hint prefab under the Hints child. Hide returns
 * the highlights to the pool, destroys the hints and deactivates the canvas. HitTestHighlights
 * reports whether a screen point lies inside any current highlight, which GuideMask uses to pass
 * input through. guiding is true while the canvas object is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuideCanvas : EzPool<GuideHighlight, GuideCanvas>
{
	public static bool guiding
	{
		get
		{
			return Singleton<GuideCanvas>.instance.gameObject.activeSelf;
		}
	}

	protected Transform hints
	{
		get
		{
			if (this._hints == null)
			{
				this._hints = base.transform.Find("Hints");
			}
			return this._hints;
		}
	}

	public void Show(GameObject[] highlightTargets, string hintPrefabPath)
	{
		// Only the list is cleared here; returning highlights to the pool happens in Hide through
		// RecycleAll.
		this.highlights.Clear();
		base.gameObject.SetActive(true);
		foreach (GameObject target in highlightTargets)
		{
			if (target != null)
			{
				RectTransform rectTransform = target.GetComponent<RectTransform>();
				if (rectTransform != null)
				{
					this.CreateHighlight(rectTransform);
				}
				else
				{
					// A target without a RectTransform is treated as a world object and measured
					// through its Renderer bounds.
					this.CreateHighlight(target.GetComponent<Renderer>());
				}
			}
		}
		if (!string.IsNullOrEmpty(hintPrefabPath))
		{
			GameObject hint = BaseManager<ResourceManager>.instance.Instantiate(hintPrefabPath);
			if (hint != null)
			{
				hint.transform.SetParent(this.hints, false);
			}
		}
	}

	public void Hide()
	{
		this.RecycleAll();
		this.highlights.Clear();
		this.hints.DestroyAllChildren();
		base.gameObject.SetActive(false);
	}

	private void CreateHighlight(RectTransform target)
	{
		GuideHighlight guideHighlight = this.Create();
		guideHighlight.rectTransform.MakeSameCenterAs(target, null, null);
		guideHighlight.rectTransform.MakeSameSizeAs(target);
		this.highlights.Add(guideHighlight);
	}

	private void CreateHighlight(Renderer target)
	{
		RectTransform root = this.root as RectTransform;
		// The renderer's world bounds become a rectangle local to root. The anchoredPosition and
		// sizeDelta set below are therefore in root's space.
		Rect rect = root.WorldBoundsToLocalRectInRectangle(target.bounds, null, null);
		Debug.Log("Highlight rect: " + rect);
		GuideHighlight guideHighlight = this.Create();
		guideHighlight.rectTransform.anchoredPosition = rect.center;
		guideHighlight.rectTransform.sizeDelta = rect.size;
		this.highlights.Add(guideHighlight);
	}

	public bool HitTestHighlights(Vector2 screenPoint, Camera eventCamera)
	{
		for (int i = 0; i < this.highlights.Count; i++)
		{
			if (this.highlights[i].HitTest(screenPoint, eventCamera))
			{
				return true;
			}
		}
		return false;
	}

	private Transform _hints;

	protected List<GuideHighlight> highlights = new List<GuideHighlight>();
}
