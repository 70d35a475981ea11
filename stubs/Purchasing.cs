// Stand-in for Unity IAP and its store: unpaid unless a test's own call sets Store.pays; paid stays owned.

namespace UnityEngine.Purchasing;

public enum ProductType { NonConsumable }
public enum PurchaseProcessingResult { Complete }
public enum InitializationFailureReason { PurchasingUnavailable }
public enum PurchaseFailureReason { PaymentDeclined }

public interface IStoreListener
{
    void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    void OnInitializeFailed(InitializationFailureReason error);
    PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
}

public interface IStoreController { void InitiatePurchase(string productId); }
public interface IStoreExtension { }
public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }

public class ProductDefinition { public string id; }
public class Product { public ProductDefinition definition; }
public class PurchaseEventArgs { public Product purchasedProduct; }

public class StandardPurchasingModule { public static StandardPurchasingModule Instance() => new StandardPurchasingModule(); }

public class ConfigurationBuilder
{
    public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
    public ConfigurationBuilder AddProduct(string id, ProductType type) => this;
}

public static class UnityPurchasing
{
    /// <summary>
    /// Calls OnInitialized at once, before Initialize returns, whereas Unity IAP calls it later,
    /// once the store has answered; so here Purchaser.controller is set before its Start ends.
    /// </summary>
    public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
    {
        var store = new Store { listener = listener };
        listener.OnInitialized(store, store);
    }
}

public class Store : IStoreController, IExtensionProvider, IAppleExtensions
{
    public static bool pays;
    public static HashSet<string> owned = new HashSet<string>();
    internal IStoreListener listener;

    static PurchaseEventArgs Args(string id) => new PurchaseEventArgs { purchasedProduct = new Product { definition = new ProductDefinition { id = id } } };

    public void InitiatePurchase(string productId)
    {
        if (!pays)
        {
            listener.OnPurchaseFailed(Args(productId).purchasedProduct, PurchaseFailureReason.PaymentDeclined);
            return;
        }
        owned.Add(productId);
        listener.ProcessPurchase(Args(productId));
    }

    public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;

    public void RestoreTransactions(Action<bool> callback)
    {
        foreach (string id in owned)
            listener.ProcessPurchase(Args(id));
        callback(true);
    }
}
