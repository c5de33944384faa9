/*
 * Inserts two 0.5-second tweens per cube into a flow at staggered start times, all sharing one
 * config. The flow loops twice and logs on completion.
 */
using UnityEngine;

public class TweenFlowGUI : BaseDemoGUI 
{
	public Transform[] cubes;
	
	private void Start()
	{
		var config = new EzTweenConfig().SetEaseType( EzEaseType.QuadIn ).MaterialColor( Color.magenta, "_Color", false ).Position( new Vector3( 2, 8, 0 ), true ).Rotation( new Vector3( 0, 360, 0 ), false ).SetLoops( 2, EzLoopType.PingPong );
		var flow = new EzTweenFlow(new EzTweenCollectionConfig().SetLoops(2));
		flow.OnComplete(t => Debug.Log("flow complete"));
		var delay = 0f;
		// Each cube starts at d and d+1, then d grows by 1.25, so the cubes start at 0/1,
		// 1.25/2.25 and 2.5/3.5.
		foreach (var cube in cubes)
		{
			var tween = new EzTween(cube, 0.5f, config);
			flow.Insert(delay, tween);
			delay++;

			tween = new EzTween(cube, 0.5f, config);
			flow.Insert(delay, tween);
			delay += 0.25f;
		}
		_tween = flow;
	}
}
