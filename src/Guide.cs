/*
 * Runs its child GuideStep objects one at a time. Awake finds them all and hides them, OnEnable
 * shows the current one, and Update moves on once the current step deactivates itself. After the
 * last step the guide hides itself, and OnComplete stores a flag in EzPrefs under the object's
 * name, which IsCompleted and Check consult.
 */
using UnityEngine;

public class Guide : MonoBehaviour
{
	private GuideStep currentStep
	{
		get
		{
			if (this.stepIndex >= this.steps.Length)
			{
				return null;
			}
			return this.steps[this.stepIndex];
		}
	}

	private void Awake()
	{
		this.steps = base.GetComponentsInChildren<GuideStep>(true);
		for (int i = 0; i < this.steps.Length; i++)
		{
			this.steps[i].gameObject.SetActive(false);
		}
	}

	private void OnEnable()
	{
		if (this.currentStep != null)
		{
			this.currentStep.gameObject.SetActive(true);
		}
	}

	private void Update()
	{
		if (this.currentStep == null || this.currentStep.gameObject.activeSelf)
		{
			return;
		}
		// A step signals that it is finished by setting itself inactive, and the guide moves to
		// the next step on the following frame.
		this.stepIndex++;
		if (this.stepIndex >= this.steps.Length)
		{
			base.gameObject.SetActive(false);
			this.OnComplete();
		}
		else
		{
			this.currentStep.gameObject.SetActive(true);
		}
	}

	protected virtual void OnComplete()
	{
		if (!EzPrefs.GetBool(base.name, false, true))
		{
			EzAnalytics.ProgressionEventComplete(base.name, 0);
		}
		EzPrefs.SetBool(base.name, true, true);
	}

	public virtual bool Check()
	{
		if (!this.IsCompleted())
		{
			EzAnalytics.ProgressionEventStart(base.name, 0);
		}
		return !this.IsCompleted();
	}

	public virtual bool IsCompleted()
	{
		if (EzPrefs.GetBool(base.name, false, true))
		{
			return true;
		}
		for (int i = 0; i < this.steps.Length; i++)
		{
			if (!this.steps[i].IsCompleted())
			{
				return false;
			}
		}
		return true;
	}

	private GuideStep[] steps;

	private int stepIndex;
}
