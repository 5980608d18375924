// Stand-in for the app store SDK: registered products with prices, and purchases that answer unpaid unless a test says paid.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace AppStore
{
    /// <summary>
    /// The app store: products are registered with their id and price (in dollars); a purchase
    /// is answered unpaid, unless a test set AnswerPaid. Each purchase asked is logged.
    /// </summary>
    public static class Store
    {
        public static bool AnswerPaid;

        private static readonly Dictionary<string, decimal> prices = new Dictionary<string, decimal>();

        public static void AddProduct(string productId, decimal price)
        {
            prices[productId] = price;
        }

        public static decimal GetLocalizedPrice(string productId)
        {
            return prices[productId];
        }

        /// <summary>
        /// The price as the store shows it, with its currency: "$4.99".
        /// </summary>
        public static string GetLocalizedPriceString(string productId)
        {
            return "$" + prices[productId].ToString("0.00", CultureInfo.InvariantCulture);
        }

        public static void Purchase(string productId, Action<bool> result)
        {
            bool paid = AnswerPaid && prices.ContainsKey(productId);
            Debug.Log("Store: purchase " + productId + (paid ? " paid" : " unpaid"));
            result(paid);
        }
    }
}
