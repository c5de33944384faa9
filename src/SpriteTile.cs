using UnityEngine;

public class SpriteTile : MonoBehaviour
{
	private void OnEnable()
	{
		this.spriteRenderer = base.GetComponent<SpriteRenderer>();
		this.UpdateTiles(true);
	}

	private void OnDisable()
	{
		this.UpdateTiles(false);
	}

	private void Update()
	{
		this.UpdateTiles(true);
	}

	/// <summary>
	/// When disabled, both counts fall back to 1, so the sprite shows once at its own size.
	/// </summary>
	private void UpdateTiles(bool enabled)
	{
		float repeatX = (!enabled) ? 1f : this.tilesX;
		float repeatY = (!enabled) ? 1f : this.tilesY;
		// Scale is the tile count, as the sprite already has its size. For example, a 2x1 sprite with
		// tilesX 3 becomes 6 units wide and 1 high.
		base.transform.localScale = new Vector3(repeatX, repeatY, 1f);
		MaterialPropertyBlock materialPropertyBlock = new MaterialPropertyBlock();
		this.spriteRenderer.GetPropertyBlock(materialPropertyBlock);
		materialPropertyBlock.SetFloat("_RepeatX", repeatX);
		materialPropertyBlock.SetFloat("_RepeatY", repeatY);
		this.spriteRenderer.SetPropertyBlock(materialPropertyBlock);
	}

	private SpriteRenderer spriteRenderer;

	public float tilesX = 1f;

	public float tilesY = 1f;
}
