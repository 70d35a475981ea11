/*
 * On click, logs the shared purchaser and its controller, then starts buying the support product.
 */
using UnityEngine;

public class PurchaseSupport : MonoBehaviour {

	void OnMouseDown () {
		Debug.Log(Purchaser.main);
		Debug.Log(Purchaser.main.controller);
		Purchaser.main.controller.InitiatePurchase(Purchaser.productSupport);
	}
}
