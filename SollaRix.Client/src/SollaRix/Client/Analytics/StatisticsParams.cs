/*
 * Names of analytics event parameters, numbered 0 to 4 in declaration order.
 */
namespace SollaRix.Client.Analytics
{
    public enum StatisticsParams
    {
        Amount, Currency, Level, Product, Price
    }
}
