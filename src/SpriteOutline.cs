/*
 * Sets this object's SpriteRenderer outline shader properties every frame, including in the
 * editor. It uses a property block, which leaves the shared material unchanged. Disabling the
 * component turns the outline value to 0 while still writing the color.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpriteOutline : MonoBehaviour
{
	private void OnEnable()
	{
		this.spriteRenderer = base.GetComponent<SpriteRenderer>();
		this.UpdateOutline(true);
	}

	private void OnDisable()
	{
		this.UpdateOutline(false);
	}

	private void Update()
	{
		this.UpdateOutline(true);
	}

	private void UpdateOutline(bool outline)
	{
		MaterialPropertyBlock materialPropertyBlock = new MaterialPropertyBlock();
		this.spriteRenderer.GetPropertyBlock(materialPropertyBlock);
		materialPropertyBlock.SetFloat("_Outline", (!outline) ? 0 : 1);
		materialPropertyBlock.SetColor("_OutlineColor", this.color);
		this.spriteRenderer.SetPropertyBlock(materialPropertyBlock);
	}

	private SpriteRenderer spriteRenderer;

	public Color color = Color.white;
}
