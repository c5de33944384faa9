/*
 * Writes size, clamped to the range 0 to 20, to the Size float of the Image's material on enable,
 * on disable and every frame. A size of 35 is sent as 20.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBlur : MonoBehaviour
{
	private void OnEnable()
	{
		this.image = base.GetComponent<Image>();
		this.UpdateBlur();
	}

	private void OnDisable()
	{
		this.UpdateBlur();
	}

	private void Update()
	{
		this.UpdateBlur();
	}

	private void UpdateBlur()
	{
		this.image.material.SetFloat("Size", Mathf.Clamp(this.size, 0f, 20f));
	}

	private Image image;

	public float size = 1f;
}
