/*
 * Scales its trigger area with the current map's Attraction skill effect. Any collider on one of
 * the listed layers has its Animal switch to changeToLayer and head to the gather point at height
 * zero. The effect observer is added in Start and removed in OnDestroy.
 */
using UnityEngine;

public class WarehouseAttractive : MonoBehaviour {
	[SerializeField]
	private Transform gatherPosition;

	[SerializeField]
	private string[] attractiveLayers;

	[SerializeField]
	private string changeToLayer;

	[SerializeField]
	private Vector3 minLevelSize;

	[SerializeField]
	private Vector3 maxLevelSize;

	private void Start() {
        BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillEffect("Attraction").AddObserver(OnAttractiveEffectChange);

        OnAttractiveEffectChange(BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillEffect("Attraction").Value);
	}

	private void OnDestroy() {
		BaseManager<CurrentMapFarmFactorySkillManager>.instance.GetCurrentMapSkillEffect("Attraction").RemoveObserver(OnAttractiveEffectChange);
	}

	private void OnAttractiveEffectChange(double value) {
		// The effect is a rate between the two sizes; 0.5 gives the midpoint, and Lerp clamps
		// values outside 0 to 1 to the ends.
		transform.localScale = Vector3.Lerp(minLevelSize, maxLevelSize, (float)value);
	}

	private void OnTriggerEnter(Collider other) {
		GoToInner(other);
	}

	private void OnTriggerStay(Collider other) {
		// Repeats the check on every physics step for colliders that are already inside the
		// trigger.
		GoToInner(other);
	}

	private void GoToInner(Collider other) {
		for (int i = 0; i < attractiveLayers.Length; i++) {
			if (other.gameObject.layer == LayerMask.NameToLayer(attractiveLayers[i])) {
				other.GetComponent<Animal>().SetLayerAndGoToPosition(changeToLayer, gatherPosition.position.NewY(0));
				// Stops at the first matching layer, so each collider is handled only once per
				// call.
				return;
			}
		}
	}
}
