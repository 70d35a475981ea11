/*
 * Level-up panel actions: buy Remove Ads through Purchaser's controller, or restore earlier
 * purchases.
 */
using UnityEngine;

public class LevelUpController : MonoBehaviour {

	public void RemoveAds () {
		Purchaser.main.controller.InitiatePurchase(Purchaser.productRemoveAds);
	}

	public void RestorePurchase () {
		Purchaser.main.RestorePurchases();
	}
}
