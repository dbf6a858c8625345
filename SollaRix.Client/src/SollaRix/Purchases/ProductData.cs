/*
 * Plain product record filled from store inventory: identifier, numeric price, display price,
 * currency code.
 */
namespace SollaRix.Purchases
{
    public sealed class ProductData
    {
        public ProductData()
        {
        }
        public string ProductId { get; set; }
        public string Price { get; set; }
        public string FormattedPrice { get; set; }
        public string CurrencyCode { get; set; }
    }
}
