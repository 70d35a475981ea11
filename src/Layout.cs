/*
 * Places the object at a fraction of the camera's view plus an offset. For example, left.x -5,
 * right.x 5 and square.x 0.25 give x = -2.5.
 */
using UnityEngine;

public class Layout : MonoBehaviour {
	public Vector2 square;
	public Vector2 offset;

	void Start () {
		Vector3 left = Camera.main.ScreenToWorldPoint(Vector3.zero);
		Vector3 right = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.pixelWidth, Camera.main.pixelHeight, 0));
		Vector3 pos = transform.position;
		pos.x = left.x + (right.x - left.x) * square.x + offset.x;
		pos.y = left.y + (right.y - left.y) * square.y + offset.y;
		transform.position = pos;
	}
}
