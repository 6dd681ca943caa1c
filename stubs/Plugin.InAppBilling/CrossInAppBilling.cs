// Stand-in for Plugin.InAppBilling (2.x): the store answers "unpaid". It connects and lists the requested products,
// never makes a purchase, and has no purchases unless a test's own code adds them to CrossInAppBilling.TestPurchases.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.InAppBilling.Abstractions;

namespace Plugin.InAppBilling
{
    public static class CrossInAppBilling
    {
        public static InAppBillingImplementation Current { get; } = new InAppBillingImplementation();

        /// <summary>Only tests set this: the purchases GetPurchasesAsync answers. Empty otherwise.</summary>
        public static List<InAppBillingPurchase> TestPurchases { get; } = new List<InAppBillingPurchase>();
    }

    public class InAppBillingImplementation
    {
        public const string Price = "EUR 4.99";

        public Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase) => Task.FromResult(true);

        public Task DisconnectAsync() => Task.CompletedTask;

        public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds)
        {
            var products = productIds.Select(id => new InAppBillingProduct
            {
                ProductId = id, LocalizedPrice = Price
            }).ToList();
            return Task.FromResult<IEnumerable<InAppBillingProduct>>(products);
        }

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
        {
            lock (CrossInAppBilling.TestPurchases)
                return Task.FromResult<IEnumerable<InAppBillingPurchase>>(CrossInAppBilling.TestPurchases.ToList());
        }

        /// <summary>Never buys: answers null, as the store does when no purchase was made.</summary>
        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string payload)
            => Task.FromResult<InAppBillingPurchase>(null);

        public static class InAppBillingSecurity
        {
            /// <summary>Always refuses.</summary>
            public static bool VerifyPurchase(string publicKey, string signedData, string signature) => false;

            /// <summary>Decodes nothing.</summary>
            public static string TransformString(string key, int i) => string.Empty;
        }
    }
}
