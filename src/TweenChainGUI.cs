/*
 * Appends one 0.5-second tween per cube, in array order, to a chain that loops twice and logs
 * "chain complete" when done. Every tween shares one quad-in config with color, position and
 * rotation.
 */
using UnityEngine;

public class TweenChainGUI : BaseDemoGUI
{
	public Transform[] cubes;
	
	private void Start()
	{
		var config = new EzTweenConfig().SetEaseType( EzEaseType.QuadIn ).MaterialColor( Color.magenta, "_Color", false ).Position( new Vector3( 2, 8, 0 ), true ).Rotation( new Vector3( 0, 360, 0 ), false ).SetLoops( 2, EzLoopType.PingPong );
		var chain = new EzTweenChain(new EzTweenCollectionConfig().SetLoops(2));
		chain.OnComplete(t => Debug.Log("chain complete"));
		foreach (var cube in cubes)
		{
			var tween = new EzTween(cube, 0.5f, config);
			chain.Append(tween);
		}
		_tween = chain;
	}
}
