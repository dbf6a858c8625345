namespace SollaRix.Services.Enums.Gems
{
    /// <summary>
    /// Implicit values: Deposit is 0 and PurchaseResources is 1.
    /// </summary>
    public enum GemsOpTypes
    {
        // внести IAP
        Deposit,

        // покупка ресурсов за гемы
        PurchaseResources
    }
}
