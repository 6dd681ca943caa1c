/*
 * Supplies the purchase check used by the in-app billing plugin. It rebuilds one string from three
 * stored constants and has InAppBillingSecurity.VerifyPurchase check the signed data and signature
 * against it.
 */
using System.Threading.Tasks;
using static Plugin.InAppBilling.InAppBillingImplementation;

namespace AnimalsOfCostaRica.Droid
{
    using Core;

    [Preserve(AllMembers = true)]
    public class InAppPurchaseVerify : Plugin.InAppBilling.Abstractions.IInAppBillingVerifyPurchase
    {
        private const string key1 =
            "LHHCHk@OCfjpijhF8v1C@PDG@@NB@P9@LHHCBfJB@PD@fxLrJE`sbgGrTPU@Nvpp{k@SDMd9GONvu@PHoChNxsPJKcJ3KGWwy80P5lcBKQv" +
            "YNJxP6*gqfLg7mS@c*.HdE.";

        private const string key2 =
            "sk{6cQCh2js:Vr7Hf`shLrv{-tVwsU)T3jD`Q1S4F1asWJotKWmuqDjqdvDzFgZ2G5WZqQr7CIZzxO;u0uSs:U;xpqj;N@iaOGTkaPG0" +
            "3UMmzOzSm5a-{OH`KRmZMQ4NW7N";

        private const string key3 =
            "[sN4gjBs[QN65;kYIZ,a:[dsWt{PD1alofpllzPKSh1(3Im4VIyhf`ltFfrzodMtLM24MkdtniJnw1zdQD3{,kSsh0vzWH7FLRhvDe{HE6" +
            "[Qk`73[Q1;ypwTn0q4tJGBRBA";

        public Task<bool> VerifyPurchase(string signedData, string signature, string productId = null,
            string transactionId = null)
        {
            // Each constant goes through TransformString with its own argument, 1, 2 or 3, and the
            // results are joined in that order. productId and transactionId are not used, and the
            // result comes back as an already completed Task.
            var invKey1 = InAppBillingSecurity.TransformString(key1, 1);
            var invKey2 = InAppBillingSecurity.TransformString(key2, 2);
            var invKey3 = InAppBillingSecurity.TransformString(key3, 3);

            return Task.FromResult(InAppBillingSecurity.VerifyPurchase(invKey1 + invKey2 + invKey3, signedData,
                signature));
        }
    }
}
