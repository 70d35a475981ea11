/*
 * Starts Unity IAP for two non-consumable products and keeps the controller and extensions it
 * hands back; Awake publishes the instance as main for the panels. ProcessPurchase records a
 * bought product in PlayerPrefs, refreshes the screen concerned if it exists, and reports the
 * purchase complete. Failures are only logged.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour, IStoreListener {

	public static Purchaser main;
	public static string productRemoveAds = "microbot.removeads";
	public static string productSupport = "microbot.support";

	public IStoreController controller;
	private IExtensionProvider extensions;

	void Awake () {
		main = this;
	}

	void Start () {
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct(productRemoveAds, ProductType.NonConsumable);
		builder.AddProduct(productSupport, ProductType.NonConsumable);
		UnityPurchasing.Initialize(this, builder);
	}

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions) {
		this.controller = controller;
		this.extensions = extensions;
	}

	public void OnInitializeFailed (InitializationFailureReason error) {
		Debug.Log("Purchasing initialization failed: " + error);
	}

	/// <summary>
	/// RestorePurchases leads here too, once per owned product, so each branch only sets its flag
	/// to 1 again and refreshes the screen.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args) {
		string id = args.purchasedProduct.definition.id;
		if (id == productRemoveAds) {
			PlayerPrefs.SetInt("Ads Removed", 1);
			if (HomeSettingsController.main != null) {
				HomeSettingsController.main.RemoveAdsComplete();
			}
		}
		if (id == productSupport) {
			PlayerPrefs.SetInt("supported", 1);
			if (GuideController.main != null) {
				GuideController.main.Check();
			}
		}
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason reason) {
		Debug.Log("Purchase failed: " + product.definition.id + ", " + reason);
	}

	public void RestorePurchases () {
		extensions.GetExtension<IAppleExtensions>().RestoreTransactions(result => Debug.Log("Restore purchases: " + result));
	}
}
