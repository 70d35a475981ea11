/*
 * Keeps a 0..1 slider value in PlayerPrefs, stored plus one so that a saved 0 means unset.
 */
using UnityEngine;

public class SliderController : MonoBehaviour {
	public float value;
	public float range;
	public string prefs;
	public float defaultValue;
	public Transform cursor;

	// Use this for initialization
	void Start () {
		value = PlayerPrefs.GetFloat(prefs);
		// With defaultValue 0.5, 1.5 is stored, the decrement gives 0.5, and with range 2 the
		// cursor lands at centre.
		if (value == 0) {
			value = 1 + defaultValue;
			PlayerPrefs.SetFloat(prefs, value);
		}
		value--;
		Vector3 cur = cursor.position;
		cur.x = transform.position.x - range + value * range * 2;
		cursor.position = cur;
	}

	public void UpdateValue() {
		float x = cursor.position.x - (transform.position.x - range);
		value = x / (2 * range);
		PlayerPrefs.SetFloat(prefs, value + 1f);
	}
}
