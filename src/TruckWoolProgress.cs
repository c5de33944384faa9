/*
 * Shows a rate as the fill amount of a UI Image, where 0 is empty and 1 is full.
 */
using UnityEngine;
using UnityEngine.UI;

public class TruckWoolProgress : MonoBehaviour {
	[SerializeField]
	private Image fill;

	public void SetRate(float value) {
		fill.fillAmount = value;
	}
}
