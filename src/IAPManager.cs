using System;
using System.Globalization;
using AppStore;
using UnityEngine;

/// <summary>
/// The game's side of the app store: registers the products and asks the store for prices and
/// purchases.
/// </summary>
public class IAPManager : MonoBehaviour
{
    [SerializeField]
    private Product[] products;

    private void Awake()
    {
        foreach (Product product in products)
        {
            Store.AddProduct(product.productId, (decimal)product.price);
        }
    }

    /// <summary>
    /// The store's localized price of the product, e.g. "$4.99", or the number alone without the
    /// currency.
    /// </summary>
    public string GetLocalizedPrice(Purchase purchase, bool withCurrency)
    {
        string productId = GetProduct(purchase).productId;
        return withCurrency
            ? Store.GetLocalizedPriceString(productId)
            : Store.GetLocalizedPrice(productId).ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Asks the store to buy the product; onPaid runs only when the store answers paid.
    /// </summary>
    public void Buy(Purchase purchase, Action onPaid)
    {
        Store.Purchase(GetProduct(purchase).productId, paid =>
        {
            if (paid)
            {
                onPaid();
            }
        });
    }

    private Product GetProduct(Purchase purchase)
    {
        return Array.Find(products, product => product.purchase == purchase);
    }

    /// <summary>
    /// A store product as the scene sets it: which purchase, its store id and its price in dollars.
    /// </summary>
    [Serializable]
    public class Product
    {
        public Purchase purchase;
        public string productId;
        public float price;
    }
}
