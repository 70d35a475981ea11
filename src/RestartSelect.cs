/*
 * Answers the restart dialog with yes or no, per isYes, and ignores clicks while settings are
 * open.
 */
using UnityEngine;

public class RestartSelect : MonoBehaviour {

	public bool isYes;

	void OnMouseDown () {
		if (SettingsController.show) {
			return;
		}
		if (isYes) {
			RestartController.main.Yes();
		} else {
			RestartController.main.No();
		}
	}
}
