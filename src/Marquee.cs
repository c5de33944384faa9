/*
 * Places numOfLights child lights in a ring at equal angles and keeps one lit position per
 * LightState moving around it, each stepping once per interval. ResetLights reuses, clones or
 * destroys children to match the count and lights each state's index. Update rebuilds whenever the
 * child count differs, then advances the states.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Marquee : MonoBehaviour 
{
	[Serializable]
	public class LightState
	{
		public float time { get; set; }
		public int index;
	}
	
	[SerializeField]private Transform _lightParent;
	[SerializeField]private GameObject _lightPrefab;
	
	private MarqueeLight[] lights;
	public int numOfLights = 18;
	public float interval = 0.5f;

	public LightState[] lightStates = { new LightState() };
	
	public Transform lightParent
	{
		get
		{
			return _lightParent == null ? _lightParent = transform : _lightParent;
		}
	}

	public GameObject lightPrefab
	{
		get
		{
			return _lightPrefab ?? (_lightPrefab = lightParent.GetChild(0).gameObject);
		}
	}
	
	private void Awake()
	{
		ResetLights();
	}
	
	private void Update () 
	{
		if ( lightParent.childCount != numOfLights )
		{
			ResetLights();
		}
		UpdateLights();
	}
	
	private void ResetLights()
	{
		// With 18 lights, each light is turned 20 degrees past the one before it.
		var angle = 360f / numOfLights;
		var i=0;
		for ( ; i<numOfLights ; i++ )
		{
			var light = i < lightParent.childCount ? lightParent.GetChild( i ) : Instantiate( lightPrefab ).transform;
			light.name = ( i + 1 ).ToString();
			light.gameObject.SetActive( true );
			light.SetParent( lightParent, false );
			light.eulerAngles = new Vector3( 0, 0, angle * i );
			var lightScript = light.GetComponent<MarqueeLight>();
			lightScript.on = false;
		}
		for ( ; i<lightParent.childCount ; i++ )
		{
			Destroy( lightParent.GetChild( i ).gameObject );
		}
		
		// Surplus children are destroyed only at the frame's end, so they are left out here.
		lights = lightParent.GetComponentsInChildren<MarqueeLight>().Take( numOfLights ).ToArray();
		foreach (var state in lightStates)
		{
			// Each state's index must be below numOfLights, or this line throws.
			lights[state.index].on = true;
		}
	}
	
	private void UpdateLights()
	{
		foreach (var state in lightStates)
		{
			state.time += Time.deltaTime;
			// Subtracting interval keeps the overshoot: with interval 0.5, a time of 0.48 plus a
			// 0.05 frame leaves 0.03. At most one step happens per frame.
			if ( state.time >= interval )
			{
				state.time -= interval;
				lights[state.index++].on = false;
				if ( state.index >= lights.Length )
				{
					state.index = 0;
				}
				lights[state.index].on = true;
			}
		}
	}
}
