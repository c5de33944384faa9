/*
 * Instantiates the guide prefabs listed in guidePaths and parents them, hidden, under this object.
 * Every half second it runs Check on the pending guides in order and starts the first that returns
 * true. At most one guide starts per pass, a started guide leaves the list, and the coroutine ends
 * once the list is empty.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuideManager : BaseManager<GuideManager>
{
	protected override void Initialize()
	{
		base.Initialize();
		this.LoadGuides();
		base.StartCoroutine(this.CheckGuides());
	}

	private void LoadGuides()
	{
		for (int i = 0; i < this.guidePaths.Length; i++)
		{
			Guide guide = BaseManager<ResourceManager>.instance.Instantiate<Guide>(this.guidePaths[i]);
			if (guide != null)
			{
				guide.transform.SetParent(base.transform, false);
				guide.gameObject.SetActive(false);
				this.guides.Add(guide);
			}
		}
	}

	private IEnumerator CheckGuides()
	{
		while (this.guides.Count > 0)
		{
			yield return this.waitForCheckGuides;
			for (int i = 0; i < this.guides.Count; i++)
			{
				if (this.guides[i].Check())
				{
					this.guides[i].gameObject.SetActive(true);
					// The loop breaks right after removal, so the element that shifts into index i
					// is not skipped.
					this.guides.RemoveAt(i);
					break;
				}
			}
		}
		yield break;
	}

	public string[] guidePaths;

	private List<Guide> guides = new List<Guide>();

	private WaitForSeconds waitForCheckGuides = new WaitForSeconds(0.5f);
}
