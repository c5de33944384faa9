/*
 * The base for one guide step. Update resolves one target path per frame with GameObject.Find,
 * then shows the overlay once with every target highlighted. When IsCompleted later reports true,
 * the step hides the overlay, deactivates itself and clears its targets. Subclasses decide
 * completion and may react as targets are highlighted or unhighlighted.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class GuideStep : MonoBehaviour
{
	private void Update()
	{
		if (this.highlightTargets.Count < this.targetPaths.Length)
		{
			// A missing target is retried on the next frame, so paths resolve strictly in order
			// and the step waits until all of them are found.
			GameObject target = GameObject.Find(this.targetPaths[this.highlightTargets.Count]);
			if (target != null)
			{
				this.highlightTargets.Add(target);
			}
		}
		else if (this.IsReady())
		{
			this.active = true;
			this.highlightTargets.ForEach(this.OnHighlightTarget);
			Singleton<GuideCanvas>.GetInstance().Show(this.highlightTargets.ToArray(), this.hintPrefabPath);
		}
		else if (this.IsCompleted())
		{
			Singleton<GuideCanvas>.GetInstance().Hide();
			base.gameObject.SetActive(false);
			this.highlightTargets.ForEach(this.OnUnhighlightTarget);
			this.highlightTargets.Clear();
		}
	}

	public abstract bool IsCompleted();

	public virtual bool IsReady()
	{
		return !this.active && this.highlightTargets.Count == this.targetPaths.Length;
	}

	protected virtual void OnHighlightTarget(GameObject target)
	{
	}

	protected virtual void OnUnhighlightTarget(GameObject target)
	{
	}

	public string[] targetPaths;

	public string hintPrefabPath;

	protected bool active;

	protected List<GameObject> highlightTargets = new List<GameObject>();
}
