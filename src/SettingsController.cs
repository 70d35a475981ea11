/*
 * Show toggles the panel: the first call fires show, the next fires hide, and so on, with the flag
 * reset in Awake. The other methods pass Remove Ads and restore on to Purchaser.
 */
using UnityEngine;

public class SettingsController : MonoBehaviour {

	public static SettingsController main;
	public static bool show;
	public Animator animator;

	void Awake () {
		main = this;
		show = false;
	}

	public void Show () {
		show = !show;
		animator.SetTrigger(show ? "show" : "hide");
	}

	public void RemoveAds () {
		Purchaser.main.controller.InitiatePurchase(Purchaser.productRemoveAds);
	}

	public void RestorePurchase () {
		Purchaser.main.RestorePurchases();
	}
}
