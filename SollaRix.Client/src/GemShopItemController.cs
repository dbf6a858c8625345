/*
 * Shop entry for one real-money crystal pack: SetPack stores the pack, UpdateData copies it into
 * the labels, and a click starts an IAPManager purchase. While any purchase runs, the item is
 * disabled and automatic restart is switched off. Both are restored when IAPManager reports the
 * end.
 */
using SollaRix.Scripts;
using SollaRix.Services;
using Assets.Scripts.UIScreens.Builder.Shop;
using System.Globalization;
using SollaRix.Purchases;

public sealed class GemShopItemController : ShopItemController
{
    private CrystalPackDescription pack;

    private void OnDestroy()
    {
        var manager = IAPManager.Instance;
        if (manager != null)
        {
            IAPManager.Instance.PurchaseStarted -= OnBeginOperation;
            IAPManager.Instance.PurchaseFinished -= OnEndOperation;
        }
    }

    public void SetPack(CrystalPackDescription pack)
    {
        this.pack = pack;
    }

    public override void Initialize(ShopController shopController, ShopSection shopSection)
    {
        IAPManager.Instance.PurchaseStarted += OnBeginOperation;
        IAPManager.Instance.PurchaseFinished += OnEndOperation;

        base.Initialize(shopController, shopSection);
    }

    /// <summary>
    /// This reads pack, so SetPack has to be called before the first update; the crystals section
    /// does this right after cloning.
    /// </summary>
    protected override void UpdateData()
    {
        IsActive = true;
        Title = pack.Title;
        Description = pack.Desciption;
        Icon = pack.IconSpriteName;
        ItemAmount = pack.Amount;
        Amount = ItemAmount.ToString(CultureInfo.InvariantCulture);
        Price = pack.FormattedPrice;
    }

    private void OnBeginOperation()
    {
        ApplicationController.Instance.AutomaticRestartEnabled = false;
        IsActive = false;
    }

    /// <summary>
    /// Re-enables the item and restart whatever the outcome of the purchase.
    /// </summary>
    private void OnEndOperation(bool success)
    {
        ApplicationController.Instance.AutomaticRestartEnabled = true;
        IsActive = true;
    }

    protected override void OnItemClicked()
    {
        // OnSuccess is added on each click and removes itself on the next PurchaseFinished, so it
        // closes the section only when that purchase succeeded.
        IAPManager.Instance.PurchaseFinished += OnSuccess;
        IAPManager.Instance.Purchase(pack.Id);
    }

    private void OnSuccess(bool success)
    {
        IAPManager.Instance.PurchaseFinished -= OnSuccess;
        if (success)
        {
            CloseSection();
        }
    }
}
