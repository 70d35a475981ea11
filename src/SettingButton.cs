/*
 * Clicking this object opens the settings view through the shared SettingsController.
 */
using UnityEngine;

public class SettingButton : MonoBehaviour {
	
	void OnMouseDown () {
		SettingsController.main.Show();
	}
}
