/*
 * Runs in-app crystal purchases. Pack descriptions are set in the Inspector, and their ids go to
 * an OpenIAB-based delegate in Start. The store prices that come back are written onto the
 * matching packs. Purchase raises PurchaseStarted and passes the request to the delegate, and the
 * purchasing flag blocks later calls until success or failure clears it and raises
 * PurchaseFinished. Purchases of a known pack are also reported to Statistics. One instance
 * survives scene loads, and later copies destroy themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OnePF;
using SollaRix.Client.Analytics;
using SollaRix.Client.Network;
using SollaRix.Client.Network.Handlers;
using SollaRix.Client.Extensions;
using UnityEngine;

[Serializable]
public class CrystalPackDescription
{
    [SerializeField]
    private string id = string.Empty;

    [SerializeField]
    private string title = "Crystals";

    [SerializeField]
    private string desciption = "Description";

    [SerializeField]
    private string iconSpriteName = string.Empty;

    /// <summary>
    /// Not serialized, so it shows this text until OnUpdateProductInfo writes the store's price.
    /// Price and CurrencyCode stay null until then.
    /// </summary>
    private string formattedPrice = "Loading...";

    [SerializeField]
    private int amount = 1;

    public string Id
    {
        get { return id; }
    }

    public string Title
    {
        get { return title; }
    }

    public string Desciption
    {
        get { return desciption; }
    }

    public string IconSpriteName
    {
        get { return iconSpriteName; }
    }

    public string Price
    {
        get;
        set;
    }

    public string FormattedPrice
    {
        get { return formattedPrice; }
        set { formattedPrice = value; }
    }

    public string CurrencyCode
    {
        get;
        set;
    }

    public int Amount
    {
        get { return amount; }
    }
}

namespace SollaRix.Purchases
{
    public sealed class IAPManager : MonoBehaviour
    {
        #region Pack descriptions

        /// <summary>
        /// Ids must match store product ids exactly, since both the price update and the success
        /// lookup compare them with ==.
        /// </summary>
        [SerializeField]
        private CrystalPackDescription[] packs;

        [SerializeField]
        private string googlePlayApiKey = string.Empty;

        #endregion

        #region Fields

        private bool purchasing;

        private IIAPDelegate iapDelegate;

        #endregion

        #region Events

        public event Action PurchaseStarted;
        public event Action<bool> PurchaseFinished;

        #endregion

        #region Properties

        public static IAPManager Instance { get; private set; }

        #endregion

        #region Methods
        #region Public

        public CrystalPackDescription[] GetCrystalPackDescriptions()
        {
            return packs;
        }

        public void Purchase(string id)
        {
            // A call made while a purchase is pending is ignored, and no event is raised for it.
            if (purchasing)
                return;
            purchasing = true;

            PurchaseStarted.SafeInvoke();
            iapDelegate.Purchase(id);
        }

        #endregion

        #region Unity methods

        private void Awake()
        {
            var verificator = new NetPurchaseVerificator();

            var storeKeys = new Dictionary<string, string>
            {
                { OpenIAB_Android.STORE_GOOGLE, googlePlayApiKey }
            };

            // Built before the singleton check, so a duplicate also builds a delegate. Only the
            // Google Play key is passed as a store key.
            iapDelegate = new OpenIABIAPDelegate(storeKeys, verificator);

            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        private void Start()
        {
            iapDelegate.ProductInfoUpdated += OnUpdateProductInfo;
            iapDelegate.ProductInfoUpdateFailed += OnUpdateProductInfoFailed;

            iapDelegate.PurchaseSucceded += OnPurchaseSuccess;
            iapDelegate.PurchaseFailed += OnPurchaseFail;

            // Handlers are attached before Initialize, so product-info and purchase callbacks
            // raised from then on reach this object.
            iapDelegate.Initialize(packs.Select(pack => pack.Id).ToArray());
        }

        private void OnDestroy()
        {
            if (Instance == this)
            {
				// if the app destroys prematurily prevent the locking
				purchasing = false;

                iapDelegate.ProductInfoUpdated -= OnUpdateProductInfo;
                iapDelegate.ProductInfoUpdateFailed -= OnUpdateProductInfoFailed;

                iapDelegate.PurchaseSucceded -= OnPurchaseSuccess;
                iapDelegate.PurchaseFailed -= OnPurchaseFail;

                iapDelegate.Free();

                Instance = null;
            }
        }
        #endregion

        #region Callbacks

        #region Receiving of Product Infos

        private void OnUpdateProductInfo(ProductData[] data)
        {
            foreach (var pack in packs)
            {
                var tmpPack = pack;
                // Packs with no matching product keep their current price fields.
                var item = Array.Find(data, (x) => x.ProductId == tmpPack.Id);
                if (item != null)
                {
                    pack.Price = item.Price;
                    pack.FormattedPrice = item.FormattedPrice;
                    pack.CurrencyCode = item.CurrencyCode;
                }
            }
        }

        private void OnUpdateProductInfoFailed(string error)
        {
        }
        #endregion

        #region Receiving of purchase response

        private void OnPurchaseSuccess(string id)
        {
            // An id that is not in packs still ends the purchase and reports success; only the
            // statistics event is skipped.
            var pack = Array.Find(packs, p => p.Id == id);
            if (pack != null)
            {
                Statistics.Instance.SendBusinessEvent(pack.Id, pack.Price, pack.CurrencyCode, pack.Amount);
            }

            purchasing = false;
            PurchaseFinished.SafeInvoke(true);
        }

        private void OnPurchaseFail(string error)
        {
            purchasing = false;
            PurchaseFinished.SafeInvoke(false);
        }
        #endregion
        #endregion
        #endregion
    }
}
