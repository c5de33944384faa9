/*
 * Scrolls the renderer's main texture offset linearly with time. At Time.time 4 with a
 * horizontalSpeed of 0.25, the x offset is 1.
 */
using UnityEngine;

public class UVScroller : MonoBehaviour
{
	private void Start()
	{
		this.mRenderer = base.GetComponent<Renderer>();
	}

	private void Update()
	{
		this.mRenderer.material.mainTextureOffset = new Vector2(Time.time * this.horizontalSpeed, Time.time * this.verticalSpeed);
	}

	public float horizontalSpeed;

	public float verticalSpeed;

	private Renderer mRenderer;
}
