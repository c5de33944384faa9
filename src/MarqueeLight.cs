/*
 * Maps on directly to onImage.enabled, so onImage must be assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarqueeLight : MonoBehaviour 
{
	public Image onImage;
	
	public bool on { get { return onImage.enabled; } set { onImage.enabled = value; } }
}
