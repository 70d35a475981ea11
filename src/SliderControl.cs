/*
 * While the left button is held, drags the cursor along x, clamped to the controller's centre plus
 * or minus range, and has the controller save the value.
 */
using UnityEngine;

public class SliderControl : MonoBehaviour {
	public SliderController controller;
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButton(0)) {
			Vector3 cursor = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Presses more than half a unit above or below the cursor's row are ignored.
			if (Mathf.Abs(cursor.y - transform.position.y) > 0.5f) {
				return;
			}
			cursor.x = Mathf.Clamp(cursor.x, controller.transform.position.x - controller.range, controller.transform.position.x + controller.range);
			cursor.y = transform.position.y;
			cursor.z = transform.position.z;
			transform.position = cursor;
			controller.UpdateValue();
		}
	}
}
