/*
 * Fetches data for one order id from the 2Checkout REST API and reads selected fields out of the
 * JSON replies. Each public method builds an endpoint URL, passes it with OrderId and a flag to
 * the inherited GetContent, returns null when that yields null, and otherwise reads the text
 * through Json.NET dynamic access. OrderId is set by the constructor, which also sets the
 * transport protocols.
 */
namespace Stimulsoft.Server
{
    using Newtonsoft.Json.Linq;
    using Stimulsoft.Server.Objects;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;

    public class Sti2CoOrderService : Sti2CoService
    {
        #region Public properties
        public string OrderId { get; set; }
        #endregion

        #region Public methods
        /// <summary>
        /// Returns one StiOrder per entry in the order's Items array, or null when no content comes
        /// back.
        /// </summary>
        public List<StiOrder> GetOrders()
        {
            var url = "https://api.2checkout.com/rest/5.0/orders/";
            var content = GetContent(url, OrderId, false);
            if (content == null) return null;

            return GetOrders(content);
        }

        private List<StiOrder> GetOrders(string json)
        {
            dynamic jsonObj = JObject.Parse(json);
            var jsonVal = jsonObj.Items as JArray;

            var orders = new List<StiOrder>();
            foreach (var jv in jsonVal)
            {
                // Each item supplies its Price.Currency and uses Price.GrossDiscountedPrice as the
                // amount.
                orders.Add(new StiOrder
                {
                    Currency = jv.ToObject<dynamic>().Price.Currency,
                    Amount = jv.ToObject<dynamic>().Price.GrossDiscountedPrice
                });
            }

            return orders;
        }

        public string GetInvoicePdf()
        {
            var url = "https://api.2checkout.com/rest/5.0/invoices/";
            // The invoice lookup passes true here, while both order lookups pass false.
            var content = GetContent(url, OrderId, true);
            if (content == null) return null;

            dynamic jsonObj = JObject.Parse(content);
            dynamic jsonVal = jsonObj.data;

            // Drops everything up to and including the first comma, so "head,body" becomes "body".
            string data = jsonVal.Value.Remove(0, jsonVal.Value.Split(',')[0].Length + 1);

            return data;
        }

        public string GetSubscriptionId()
        {
            var url = "https://api.2checkout.com/rest/5.0/orders/";
            var content = GetContent(url, OrderId, false);
            if (content == null) return null;

            dynamic jsonObj = JObject.Parse(content);
            var jsonVal = jsonObj.Items as JArray;

            // Only the first item and its first subscription are read; a missing level at any step
            // makes the result null.
            dynamic item = jsonVal != null ? jsonVal.Select(jv => jv.ToObject<dynamic>()).FirstOrDefault() : null;
            var productDetails = item?.ProductDetails;
            var subscription = productDetails?.Subscriptions as JArray;
            dynamic subItem = subscription != null ? subscription.Select(jv => jv.ToObject<dynamic>()).FirstOrDefault() : null;

            return subItem?.SubscriptionReference;
        }
        #endregion

        #region Constructor
        public Sti2CoOrderService(string orderId)
        {
            this.OrderId = orderId;
            // This setting is process-wide, so it affects every connection made through
            // ServicePointManager.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }
        #endregion
    }
}
