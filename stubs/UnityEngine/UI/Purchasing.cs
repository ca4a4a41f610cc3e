// Stand-in for Unity IAP's UnityEngine.Purchasing: product type and the store's localised product data.
namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; }
        public string localizedTitle { get; }
        public string localizedDescription { get; }
        public decimal localizedPrice { get; }
    }
}
