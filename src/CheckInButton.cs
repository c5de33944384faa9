/*
 * Opens "CheckInPanel" through Panel.OpenPending when clicked. It also opens it on its own when
 * ObserverActive reports true while CheckInManager.autoClaim is set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class CheckInButton : ObserverActive
{
	protected override void Awake()
	{
		base.Awake();
		GetComponent<Button>().onClick.AddListener(OnClick);
	}

	public override void UpdateValue(bool value)
	{
		// The base handling of the value runs before the panel opens automatically.
		base.UpdateValue( value );
		if ( value && BaseManager<CheckInManager>.instance.autoClaim )
		{
			OnClick();
		}
	}

	public void OnClick()
	{
		Panel.OpenPending("CheckInPanel", null, true, 2f, false, null, null);
	}
}
