/*
 * Base for buttons: Awake caches the required Button and routes its onClick to the abstract
 * OnClick, so subclasses that override Awake must call base.Awake.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public abstract class SimpleButton : MonoBehaviour
{
	protected Button button;

	protected virtual void Awake()
	{
		button = GetComponent<Button>();
		button.onClick.AddListener(OnClick);
	}

	public abstract void OnClick();
}
