using System;
using System.Collections;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Reads the parameters of the current request of a web component: the "dorlarel_" values of the query
    /// string and the form, and the JSON object that "dorlarel_parameters" carries (Base64).
    /// </summary>
    public class StiRequestParamsHelper
    {
        private const string Prefix = "dorlarel_";

        /// <summary>
        /// The key with which the components encrypt the values that they put in their URLs (the localization): one
        /// key for each run of the application.
        /// </summary>
        public static readonly string EncryptingKey = Guid.NewGuid().ToString("N");

        public static StiRequestParams Get()
        {
            var httpContext = HttpContext.Current;
            var request = httpContext.Request;
            var requestParams = new StiRequestParams
            {
                HttpContext = httpContext,
                HttpMethod = request.HttpMethod,
                FormValues = request.Form
            };

            foreach (string key in request.QueryString.Keys)
            {
                if (key != null && key.StartsWith(Prefix)) requestParams.All[key] = request.QueryString[key];
            }

            foreach (string key in request.Form.Keys)
            {
                if (key != null && key.StartsWith(Prefix)) requestParams.All[key] = request.Form[key];
            }

            requestParams.ComponentType = (StiComponentType)requestParams.GetEnum(Prefix + "component", typeof(StiComponentType));
            requestParams.Action = (StiAction)requestParams.GetEnum(Prefix + "action", typeof(StiAction));
            requestParams.Id = requestParams.GetString(Prefix + "id");
            requestParams.ClientGuid = requestParams.GetString(Prefix + "clientguid");
            requestParams.Localization = requestParams.GetString(Prefix + "localization");

            if (requestParams.All.ContainsKey(Prefix + "cachemode"))
                requestParams.Cache.Mode = (StiServerCacheMode)requestParams.GetEnum(Prefix + "cachemode", typeof(StiServerCacheMode));

            int timeout;
            if (int.TryParse(requestParams.GetString(Prefix + "cachetimeout"), out timeout))
                requestParams.Cache.Timeout = timeout;

            var data = requestParams.GetString(Prefix + "data");
            if (data != null)
            {
                if (requestParams.Action == StiAction.Resource)
                    requestParams.Resource = data;
                else
                    requestParams.Data = Convert.FromBase64String(data);
            }

            var report = requestParams.GetString(Prefix + "report");
            if (report != null)
            {
                requestParams.Report = new StiReport();
                requestParams.Report.LoadFromString(Encoding.UTF8.GetString(Convert.FromBase64String(report)));
            }

            var parameters = requestParams.GetString(Prefix + "parameters");
            if (parameters != null)
            {
                var json = Encoding.UTF8.GetString(Convert.FromBase64String(parameters));
                ParseParameters(JsonConvert.DeserializeObject<JContainer>(json), requestParams.All, null);

                requestParams.Interaction.Variables = requestParams.GetHashtable("variables");
                requestParams.Interaction.Sorting = requestParams.GetHashtable("sorting");
                var drillDown = requestParams.GetArray("drillDown");
                if (drillDown != null) requestParams.Interaction.DrillDown = drillDown;

                if (requestParams.All.ContainsKey("exportFormat"))
                    requestParams.ExportFormat = (StiExportFormat)requestParams.GetEnum("exportFormat", typeof(StiExportFormat));
                requestParams.ExportSettings = requestParams.GetHashtable("exportSettings");
                requestParams.Routes = requestParams.GetHashtable("routes");

                if (requestParams.All.ContainsKey("reportType"))
                    requestParams.Viewer.ReportType = (StiReportType)requestParams.GetEnum("reportType", typeof(StiReportType));
                int number;
                if (int.TryParse(requestParams.GetString("pageNumber"), out number)) requestParams.Viewer.PageNumber = number;
                if (int.TryParse(requestParams.GetString("zoom"), out number)) requestParams.Viewer.Zoom = number;
                requestParams.Designer.IsSaveAs = requestParams.GetString("isSaveAs") == "True";
                if (requestParams.All.ContainsKey("useDashboardCacheOnTabSwitch"))
                    requestParams.Cache.UseDashboardCacheOnTabSwitch = requestParams.GetString("useDashboardCacheOnTabSwitch") == "True";
            }

            return requestParams;
        }

        /// <summary>
        /// Puts the members of the JSON container into the Hashtable (an object) or the ArrayList (an array):
        /// objects become Hashtables, arrays ArrayLists, other values their plain value.
        /// </summary>
        private static void ParseParameters(JContainer container, Hashtable hash, ArrayList array)
        {
            var index = -1;
            foreach (var item in container.Children())
            {
                index++;
                var name = item.Type == JTokenType.Property ? ((JProperty)item).Name : index.ToString();
                var value = item.Type == JTokenType.Property ? ((JProperty)item).Value : item;

                object result;
                if (value is JObject)
                {
                    var childHash = new Hashtable();
                    ParseParameters((JContainer)value, childHash, null);
                    result = childHash;
                }
                else if (value is JArray)
                {
                    var childArray = new ArrayList();
                    ParseParameters((JContainer)value, null, childArray);
                    result = childArray;
                }
                else
                {
                    result = ((JValue)value).Value;
                }

                if (hash != null)
                    hash[name] = result;
                else
                    array.Add(result);
            }
        }
    }
}
