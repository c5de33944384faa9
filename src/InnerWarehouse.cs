/*
 * Holds a UI anchor, stored as an offset from the warehouse and drawn as a blue gizmo sphere. Also
 * keeps a named observable multiplier that is one plus the current wool value buff effect.
 */
using UnityEngine;

public class InnerWarehouse : Singleton<InnerWarehouse> {
	[SerializeField]
	private Vector3 uiPosition;

	[SerializeField]
	private string[] collectAnimalLayers;

	private FloatObservableProperty woolValueBuffMultiplier;

	public Vector3 GetWorldUiPosition() {
		return base.transform.position + uiPosition;
	}

	private void Start() {
		BaseManager<BuffManager>.instance.GetBuffEffect(BuffManager.woolValueBuff).AddObserver(OnWoolValueBuff);

		woolValueBuffMultiplier = new FloatObservableProperty(1, "WoolValueBuffMultiplier", true);

		// Applies the buff value already present at start; for example, a buff of 0.5 sets the
		// multiplier to 1.5.
		OnWoolValueBuff(BaseManager<BuffManager>.instance.GetBuffEffect(BuffManager.woolValueBuff).Value);
	}

	private void OnWoolValueBuff(float value) {
		woolValueBuffMultiplier.Value = value + 1;
	}
	
	private void OnDrawGizmos() {
		Gizmos.color = Color.blue;

		Gizmos.DrawSphere(GetWorldUiPosition(), 1.0f);
	}
}
