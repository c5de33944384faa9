/*
 * Builds a two-point spline from (0,1,1) to (4,5,6) and tweens cube along it for 4 seconds, facing
 * optionalLookTarget, with loop count -1 and ping-pong looping.
 */
using UnityEngine;

public class PathTweenGUI : BaseDemoGUI
{
	public Transform cube;
	public Transform optionalLookTarget;
	
	private void Start()
	{
		var path = new Vector3[] { new Vector3( 0, 1, 1 ), new Vector3( 4, 5, 6 ) };
		var spline = new EzSpline( path, false );
		_tween = EzTweenManager.To( cube, 4f, new EzTweenConfig().PositionPath( spline, true, EzLookAtType.TargetTransform, optionalLookTarget ).SetLoops( -1, EzLoopType.PingPong ) );
	}
}
