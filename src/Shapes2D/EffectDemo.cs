/*
 * On each mouse press or tap, spawns a TapEffect at the matching world position, using InputUtils
 * for the conversion.
 */
using UnityEngine;

namespace Shapes2D
{
	public class EffectDemo : MonoBehaviour
	{
		public TapEffect tapEffect;

		void Update()
		{
			if (InputUtils.MouseDownOrTap())
			{
				Vector3 inputPosition = InputUtils.MouseOrTapPosition();
				Vector3 world = InputUtils.InputToWorldPosition(inputPosition);
				Instantiate(tapEffect, world, Quaternion.identity);
			}
		}
	}
}
