// Stand-in for Plugin.InAppBilling.Abstractions (Plugin.InAppBilling 2.x): the billing types the app reads.
using System.Threading.Tasks;

namespace Plugin.InAppBilling.Abstractions
{
    public enum ItemType { InAppPurchase }

    /// <summary>
    /// Only two states; the plugin's enum also has Refunded and others.
    /// </summary>
    public enum PurchaseState { Purchased, Canceled }

    public class InAppBillingProduct
    {
        public string ProductId { get; set; }
        public string LocalizedPrice { get; set; }
    }

    public class InAppBillingPurchase
    {
        public string ProductId { get; set; }
        public PurchaseState State { get; set; }
    }

    public interface IInAppBillingVerifyPurchase
    {
        Task<bool> VerifyPurchase(string signedData, string signature, string productId = null, string transactionId = null);
    }
}
