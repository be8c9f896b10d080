using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net;
using System.Text;

#if SERVER
using Stimulsoft.Server.Objects;
using Stimulsoft.Base;
#elif DESKTOP
using Stimulsoft.Data.Objects;
using Stimulsoft.Base;
#else
using Stimulsoft.Base.Server;
#endif

namespace Stimulsoft.Server
{
    public class Sti2CoSubscriptionService : Sti2CoService
    {
        #region Properties

        public string SubscriptionReference { get; set; }

        #endregion

        #region Methods

        public List<StiSubscriptionHistoryEntity> RetrieveHistorySubscription()
        {
            Uri url = new Uri("https://api.2checkout.com/rest/5.0/");
            using (var client = new HttpClient { BaseAddress = url })
            {
                string header = GetHeaderAuth();
                client.DefaultRequestHeaders.Add("X-Avangate-Authentication", header);
                client.DefaultRequestHeaders.TryAddWithoutValidation("accept", "application/json");
                using (var response = client.GetAsync($"subscriptions/{SubscriptionReference}/history/").GetAwaiter().GetResult())
                {
                    var content = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (content == null)
                        return null;

                    return Newtonsoft.Json.JsonConvert
                        .DeserializeObject<List<StiSubscriptionHistoryEntity>>(content);
                }
            }
        }

        public StiSubscription RetriveSubscription()
        {
            Uri url = new Uri("https://api.2checkout.com/rest/5.0/");
            using (var client = new HttpClient { BaseAddress = url })
            {
                string header = GetHeaderAuth();
                client.DefaultRequestHeaders.Add("X-Avangate-Authentication", header);
                client.DefaultRequestHeaders.TryAddWithoutValidation("accept", "application/json");
                using (var response = client.GetAsync($"subscriptions/{SubscriptionReference}/").GetAwaiter().GetResult())
                {
                    if (response.IsSuccessStatusCode)
                    {
                        var content = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                        if (content == null)
                            return null;

                        var results = Newtonsoft.Json.JsonConvert.DeserializeObject<StiSubscription>(content);
                        results.ExpirationDate = results.ExpirationDate.ToUniversalTime();
                        results.StartDate = results.StartDate.ToUniversalTime();
                        return results;
                    }

                    return null;
                }
            }
        }

        public string RetrieveRecurringBillingInfo()
        {
            try
            {
                Uri url = new Uri("https://api.2checkout.com/rest/5.0/");

                using (var client = new HttpClient { BaseAddress = url })
                {
                    string header = GetHeaderAuth();
                    client.DefaultRequestHeaders.Add("X-Avangate-Authentication", header);
                    client.DefaultRequestHeaders.TryAddWithoutValidation("accept", "application/json");
                    using (StringContent stringContent = new StringContent(string.Empty, Encoding.Default,
                               "application/json"))
                    {
                        using (var response = client.GetAsync($"subscriptions/{SubscriptionReference}/renewal/").GetAwaiter().GetResult())
                        {
                            return response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                        }
                    }
                }
            }
            catch
            {
                return null;
            }
        }

        public StiNextRenewalPrice RetrieveNextRenewalPrice()
        {
            Uri url = new Uri("https://api.2checkout.com/rest/5.0/");

            using (var client = new HttpClient { BaseAddress = url })
            {
                string header = GetHeaderAuth();
                client.DefaultRequestHeaders.Add("X-Avangate-Authentication", header);
                client.DefaultRequestHeaders.TryAddWithoutValidation("accept", "application/json");
                using (StringContent stringContent = new StringContent(string.Empty, Encoding.Default,
                           "application/json"))
                {
                    using (var response =
                           client.GetAsync($"subscriptions/{SubscriptionReference}/renewal/price/USD/").GetAwaiter().GetResult())
                    {
                        var content = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                        if (content == null)
                            return null;

                        return Newtonsoft.Json.JsonConvert
                            .DeserializeObject<StiNextRenewalPrice>(content);
                    }
                }
            }
        }

        public StiPaymentInfo RetrievePaymentInfo()
        {
            Uri url = new Uri("https://api.2checkout.com/rest/5.0/");

            using (var client = new HttpClient { BaseAddress = url })
            {
                string header = GetHeaderAuth();
                client.DefaultRequestHeaders.Add("X-Avangate-Authentication", header);
                client.DefaultRequestHeaders.TryAddWithoutValidation("accept", "application/json");
                using (StringContent stringContent = new StringContent(string.Empty, Encoding.Default,
                           "application/json"))
                {
                    using (var response =
                           client.GetAsync($"subscriptions/{SubscriptionReference}/payment/").GetAwaiter().GetResult())
                    {
                        var content = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                        if (content == null)
                            return null;

                        return Newtonsoft.Json.JsonConvert
                            .DeserializeObject<StiPaymentInfo>(content);
                    }
                }
            }
        }

        public bool? RetriveRecurringBillingSate()
        {
            try
            {
                Uri url = new Uri("https://api.2checkout.com/rest/5.0/");

                using (var client = new HttpClient { BaseAddress = url })
                {
                    string header = GetHeaderAuth();
                    client.DefaultRequestHeaders.Add("X-Avangate-Authentication", header);
                    client.DefaultRequestHeaders.TryAddWithoutValidation("accept", "application/json");
                    using (var response = client.GetAsync($"subscriptions/{SubscriptionReference}/").Result)
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            var content = response.Content.ReadAsStringAsync().Result;
                            dynamic result = Newtonsoft.Json.Linq.JObject.Parse(content);
                            return (bool?)((Newtonsoft.Json.Linq.JValue)result?.RecurringEnabled)?.Value;
                        }

                        return null;
                    }
                }
            }
            catch
            {
                return null;
            }
        }

        public bool EnableRecurringBilling()
        {
            Uri url = new Uri("https://api.2checkout.com/rest/5.0/");

            using (var client = new HttpClient { BaseAddress = url })
            {
                string header = GetHeaderAuth();
                client.DefaultRequestHeaders.Add("X-Avangate-Authentication", header);
                client.DefaultRequestHeaders.TryAddWithoutValidation("accept", "application/json");
                using (StringContent stringContent = new StringContent(string.Empty, Encoding.Default,
                           "application/json"))
                {
                    using (var response = client.PostAsync($"subscriptions/{SubscriptionReference}/renewal/",
                               stringContent).GetAwaiter().GetResult())
                    {
                        return response.IsSuccessStatusCode;
                    }
                }
            }
        }

        public bool DisableRecurringBilling()
        {
            Uri url = new Uri("https://api.2checkout.com/rest/5.0/");

            using (var client = new HttpClient { BaseAddress = url })
            {
                string header = GetHeaderAuth();
                client.DefaultRequestHeaders.Add("X-Avangate-Authentication", header);
                client.DefaultRequestHeaders.TryAddWithoutValidation("accept", "application/json");
                using (var response = client.DeleteAsync($"subscriptions/{SubscriptionReference}/renewal/").GetAwaiter().GetResult())
                {
                    return response.IsSuccessStatusCode;
                }
            }
        }

        /// <summary>
        /// Enables the renewal notifications feature for the subscription specified in the url. Both the 2Checkout account 
        /// and the subscription must support renewal notifications and the subscription must be not expired. 
        /// </summary>
        public bool EnableRenewalNotifications()
        {
            Uri url = new Uri("https://api.2checkout.com/rest/5.0/");

            using (var client = new HttpClient { BaseAddress = url })
            {
                string header = GetHeaderAuth();
                client.DefaultRequestHeaders.Add("X-Avangate-Authentication", header);
                client.DefaultRequestHeaders.TryAddWithoutValidation("accept", "application/json");
                using (StringContent stringContent = new StringContent(string.Empty, Encoding.Default,
                           "application/json"))
                {
                    using (var response = client.PostAsync($"subscriptions/{SubscriptionReference}/renewal/notification/",
                               stringContent).GetAwaiter().GetResult())
                    {
                        return response.IsSuccessStatusCode;
                    }
                }
            }
        }

        /// <summary>
        /// Disable the renewal notifications feature for the subscription specified in the url. Renewal notifications are enabled by default on Live accounts. Both the subscription and the 2Checkout account must support renewal notifications.
        /// </summary>
        public bool DisableRenewalNotifications()
        {
            Uri url = new Uri("https://api.2checkout.com/rest/5.0/");

            using (var client = new HttpClient { BaseAddress = url })
            {
                string header = GetHeaderAuth();
                client.DefaultRequestHeaders.Add("X-Avangate-Authentication", header);
                client.DefaultRequestHeaders.TryAddWithoutValidation("accept", "application/json");
                using (var response = client.DeleteAsync($"subscriptions/{SubscriptionReference}/renewal/notification/")
                           .GetAwaiter().GetResult())
                {
                    return response.IsSuccessStatusCode;
                }
            }
        }

        #endregion

        #region Constructors
        public Sti2CoSubscriptionService(string subscriptionReference)
        {
            SubscriptionReference = subscriptionReference;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }
        #endregion
    }
}
