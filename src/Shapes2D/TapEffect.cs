/*
 * Each frame, grows its object, fades the Shape outline's alpha and thins the outline. Once length
 * seconds have passed, it hides and destroys the object.
 */
using UnityEngine;

namespace Shapes2D
{
	public class TapEffect : MonoBehaviour
	{
		private float timer;
		private Shape shape;

		public float speed = 1f;
		public float length = 1.5f;

		void Start()
		{
			shape = GetComponent<Shape>();
		}

		void Update()
		{
			// update size and alpha
			transform.localScale += new Vector3(speed * Time.deltaTime, speed * Time.deltaTime);
			Color shapeColor = shape.settings.outlineColor;
			// Alpha falls linearly; with length 1.5, it is 0.5 after 0.75 seconds.
			shapeColor.a = 1 - (timer / length);
			shape.settings.outlineColor = shapeColor;
			shape.settings.outlineSize -= Time.deltaTime;

			timer += Time.deltaTime;
			if (timer > length)
			{
				gameObject.SetActive(false);
				Destroy(gameObject, 1f);
			}
		}
	}
}
