/*
 * Fetches one order's details as JSON from the payment service and uses them in two ways. GetOrder
 * reads the billing currency and total into an StiOrder. GetInvoicePdf loads that JSON into an
 * invoice template embedded in the assembly and returns the rendered PDF as Base64. Both paths
 * block on the async GetDataJson and need OrderId set, normally through the constructor. Only the
 * invoice path sends an error email when the fetch fails.
 */
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Server.Objects;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;

namespace Stimulsoft.Server
{
    public class StiPayProService
    {
        #region Properties

        public string OrderId { get; set; }

        #endregion

        #region Methods Get Order data

        public StiOrder GetOrder()
        {
            // Blocks on the async fetch; GetDataJson awaits with ConfigureAwait(false), so its
            // continuations never need the calling context to resume.
            dynamic jsonObj = JObject.Parse(this.GetDataJson().GetAwaiter().GetResult());
            // Both values come from the top-level response object of the service's reply.
            JToken response = jsonObj.response as JToken;
            StiOrder orderData = new StiOrder
            {
                Currency = response.ToObject<dynamic>().billingCurrencyCode,
                Amount = response.ToObject<dynamic>().billingTotalPrice
            };

            return orderData;
        }

        #endregion

        #region Methods Get Invoice

        /// <summary>
        /// The steps run in order: load the template, register the JSON resource and its database
        /// so data sources exist, then render and export.
        /// </summary>
        public string GetInvoicePdf()
        {
            StiReport report = this.GetReport();
            Stimulsoft.Report.Dictionary.StiResource data = this.GetResource();
            this.SetResourceAsDatabase(report, data);
            report.Render(false);

            byte[] pdf;

            using (MemoryStream stream = new MemoryStream())
            {
                report.ExportDocument(StiExportFormat.Pdf, stream);
                pdf = stream.ToArray();
            }

            return Convert.ToBase64String(pdf);
        }

        private void SetResourceAsDatabase(StiReport report, Stimulsoft.Report.Dictionary.StiResource resource)
        {
            report.Dictionary.Resources.Add(resource);
            StiFileDatabase database = this.GetDatabase(report, resource);

            if (database != null)
            {
                report.Dictionary.Databases.Add(database);
                database.CreateDataSources(report.Dictionary);
            }
        }

        private StiFileDatabase GetDatabase(StiReport report, Stimulsoft.Report.Dictionary.StiResource resource)
        {
            var database = resource.CreateFileDatabase();
            if (database == null) return null;

            // Spaces are removed from the resource name, then a connection name is made for this
            // report; it becomes both Name and Alias.
            var databaseName = StiNameCreation.CreateConnectionName(report, resource.Name.Replace(" ", string.Empty));
            database.Name = databaseName;
            database.Alias = databaseName;

            return database;
        }

        private StiReport GetReport()
        {
            // The stream is disposed once Load has read the template.
            using (Stream stream = typeof(StiPayProService).Assembly
                .GetManifestResourceStream("Stimulsoft.Server.Resources.PayProInvoice.mrt"))
            {
                StiReport report = new StiReport();
                report.Load(stream);
                report.ReportGuid = "6D6E3F202C3C4D17A79F38F4D33D720A";

                return report;
            }
        }

        private Stimulsoft.Report.Dictionary.StiResource GetResource()
        {
            // Passing true makes a failed fetch send the error email; the resource then holds the
            // bytes of an empty string.
            var dataJson = this.GetDataJson(true).GetAwaiter().GetResult();
            byte[] dataScript = new ASCIIEncoding().GetBytes(dataJson);
            return new Stimulsoft.Report.Dictionary.StiResource { Name = "data", Type = StiResourceType.Json, Content = dataScript };
        }

        #endregion

        #region Methods for Get Data

        public async Task<string> GetDataJson(bool allowSendErrorMail = false)
        {
            try
            {
                // The OR adds TLS 1.1 and 1.2 to the process-wide setting and keeps any protocols
                // already enabled.
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                var httpClient = new HttpClient();
                var url = "https://store.payproglobal.com/api/Orders/GetOrderDetails";

                // Serializes to a JSON object whose keys are these three property names.
                dynamic request = new ExpandoObject();
                request.orderId = OrderId;
                request.vendorAccountId = 0;
                request.apiSecretKey = "";

                var content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                var response = await httpClient.PostAsync(url, content).ConfigureAwait(false);
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
            catch (System.Exception e)
            {
                // Every exception, including a failed connection, lands here, and the caller gets
                // an empty string instead of the reply.
                if (allowSendErrorMail)
                    this.SendFailDownloadInvoice(this.OrderId, e.Message);

                return string.Empty;
            }
        }

        private void SendFailDownloadInvoice(string orderId, string message)
        {
            StiEmailWorker.SendSystemEmail("info@vendor.example", "Fail Get Data from PayPro (id:" + orderId + ")", message, null, null);
        }

        #endregion

        public StiPayProService(string orderId)
        {
            this.OrderId = orderId;
        }
    }
}
