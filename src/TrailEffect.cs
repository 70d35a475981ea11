using UnityEngine;

/// <summary>
/// Moves the object from a to b at 7 units per second while keeping its own z. A startTime of -1
/// means Move has not run.
/// </summary>
public class TrailEffect : MonoBehaviour {

	Vector3 a;
	Vector3 b;
	float totalTime;

	float startTime = -1;
	float speed = 7;

	public void Move (Vector3 a, Vector3 b) {
		a.z = transform.position.z;
		b.z = transform.position.z;
		transform.position = a;
		this.a = a;
		this.b = b;
		startTime = Time.time;
		// A 14-unit path gives a totalTime of 2, so the object reaches b two seconds after Move.
		totalTime = (b - a).magnitude / speed;
	}

	void Update () {
		if (startTime != -1) {
			if (Time.time - startTime < totalTime) {
				transform.position = a + (b - a) * (Time.time - startTime) / totalTime;
			} else {
				transform.position = b;
			}
		}
	}
}
