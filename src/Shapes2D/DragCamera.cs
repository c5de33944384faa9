/*
 * Dragging with the mouse moves the main camera, and a double click toggles orthographic zoom. A
 * press records the screen anchor and the camera origin. While the button is held, the cursor's
 * screen offset from the anchor is converted to world units and subtracted from the origin, so the
 * view follows the cursor.
 */
using UnityEngine;

namespace Shapes2D
{
	public class DragCamera : MonoBehaviour
	{
		private Vector3 anchor;
		private Vector3 origin;
		private bool dragging;
		private bool zoomed;
		private float lastClick;

		void LateUpdate()
		{
			if (Input.GetMouseButtonDown(0))
			{
				float timeSinceLastClick = Time.time - lastClick;

				// Two presses within 0.3 seconds toggle the size between 1 and 7.35; either way,
				// the press still starts a drag.
				if (timeSinceLastClick < 0.3f)
				{
					zoomed = !zoomed;
					if (zoomed)
					{
						Camera.main.orthographicSize = 1;
					}
					else
					{
						Camera.main.orthographicSize = 7.35f;
					}
				}
				
				lastClick = Time.time;

				dragging = true;
				anchor = Input.mousePosition;
				origin = Camera.main.transform.position;
			}
			if (Input.GetMouseButtonUp(0))
			{
				dragging = false;
			}
			if (dragging)
			{
				Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition - anchor - new Vector3(-Screen.width / 2, -Screen.height / 2, Camera.main.transform.position.z))
				- new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, 0);
				Camera.main.transform.position = origin - pos;
			}
		}
	}
}
