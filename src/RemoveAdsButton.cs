/*
 * On click, sends a remove-ads request to each assigned controller; fields left unset are skipped,
 * so one button serves any screen.
 */
using UnityEngine;

public class RemoveAdsButton : MonoBehaviour {

	public LevelUpController levelUp;
	public SettingsController settings;
	public HomeSettingsController homeSettings;
	
	void OnMouseDown () {
		if (levelUp != null) {
			levelUp.RemoveAds();
		}
		if (settings != null) {
			settings.RemoveAds();
		}
		if (homeSettings != null) {
			homeSettings.RemoveAds();
		}
	}
}
