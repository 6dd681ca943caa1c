// The tests' own start of the app: the store holds the purchases of the products named in the first argument
// (comma-separated ids, set through the billing stand-in's test hook), then the phone starts exactly as the example
// starts it, with the other arguments.
using System.Linq;
using System.Reflection;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;

static class TestStart
{
    static int Main(string[] args)
    {
        CrossInAppBilling.TestPurchases.AddRange(args[0].Split(',')
            .Select(id => new InAppBillingPurchase { ProductId = id, State = PurchaseState.Purchased }));
        return (int)Assembly.Load("Example").EntryPoint.Invoke(null, new object[] { args.Skip(1).ToArray() });
    }
}
