/*
 * Tweens cube for 4 seconds toward (9,4,0) and its "_Color" material property toward green, with
 * loop count -1 and ping-pong looping.
 */
using UnityEngine;

public class SimpleTween : BaseDemoGUI
{
	public Transform cube;

	private void Start()
	{
		_tween = EzTweenManager.To( cube, 4f, new EzTweenConfig().Position(new Vector3(9, 4, 0),false).MaterialColor(Color.green, "_Color", false).SetLoops(-1, EzLoopType.PingPong) );
	}
}
