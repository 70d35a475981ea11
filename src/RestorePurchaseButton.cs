/*
 * On click, asks each assigned level-up or settings controller to restore purchases; unset fields
 * are skipped.
 */
using UnityEngine;

public class RestorePurchaseButton : MonoBehaviour {

	public LevelUpController levelUp;
	public SettingsController settings;
	
	void OnMouseDown () {
		if (levelUp != null) {
			levelUp.RestorePurchase();
		}
		if (settings != null) {
			settings.RestorePurchase();
		}
	}
}
