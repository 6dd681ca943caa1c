// Stand-in for Plugin.InAppBilling (2.x): the store answers "unpaid". It connects and lists the requested products,
// never makes a purchase, and has no purchases unless a test sets CrossInAppBilling.TestPurchases. Tests run the app in
// a child process, so there TestPurchases starts with the product ids that the test put in the environment variable
// TestPurchasesVariable (comma-separated); only this test hook reads it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.InAppBilling.Abstractions;

namespace Plugin.InAppBilling
{
    public static class CrossInAppBilling
    {
        public static InAppBillingImplementation Current { get; } = new InAppBillingImplementation();

        public const string TestPurchasesVariable = "INAPPBILLING_TEST_PURCHASES";

        /// <summary>Only tests set this: the purchases GetPurchasesAsync answers. Empty otherwise.</summary>
        public static List<InAppBillingPurchase> TestPurchases { get; } = (Environment.GetEnvironmentVariable(TestPurchasesVariable) ?? "")
            .Split(',', StringSplitOptions.RemoveEmptyEntries)
            .Select(id => new InAppBillingPurchase { ProductId = id, State = PurchaseState.Purchased }).ToList();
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
