using System;
using System.Text;
using Newtonsoft.Json;
using System.Collections;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// Reads the parameters of the current request of a Flash component on ASP.NET Core: the "dorlarel_" values of the
    /// query string and the form.
    /// </summary>
    public class StiRequestParamsHelper
    {
        private const string Prefix = "dorlarel_";

        public static StiRequestParams Get(Stimulsoft.System.Web.HttpContext httpContext)
        {
            var request = httpContext.CoreContext.Request;
            var requestParams = new StiRequestParams { HttpContext = httpContext };

            foreach (var pair in request.Query)
            {
                if (pair.Key.StartsWith(Prefix)) requestParams.All[pair.Key] = pair.Value.ToString();
            }

            if (request.HasFormContentType)
            {
                foreach (var pair in request.Form)
                {
                    requestParams.FormValues[pair.Key] = pair.Value.ToString();
                    if (pair.Key.StartsWith(Prefix)) requestParams.All[pair.Key] = pair.Value.ToString();
                }
            }

            requestParams.Component = (StiComponentType)requestParams.GetEnum(Prefix + "component", typeof(StiComponentType));
            requestParams.Action = (StiAction)requestParams.GetEnum(Prefix + "action", typeof(StiAction));
            requestParams.Id = requestParams.GetString(Prefix + "id");
            requestParams.ClientGuid = requestParams.GetString(Prefix + "clientguid");
            requestParams.Localization = requestParams.GetString(Prefix + "localization");

            int timeout;
            if (int.TryParse(requestParams.GetString(Prefix + "cachetimeout"), out timeout))
                requestParams.Cache.Timeout = timeout;

            if (requestParams.All.ContainsKey(Prefix + "exportformat"))
                requestParams.ExportFormat = (StiExportFormat)requestParams.GetEnum(Prefix + "exportformat", typeof(StiExportFormat));

            var data = requestParams.GetString(Prefix + "data");
            if (data != null)
            {
                if (requestParams.Action == StiAction.Resource) requestParams.Resource = data;
                else requestParams.Data = Convert.FromBase64String(data);
            }

            var report = requestParams.GetString(Prefix + "report");
            if (report != null)
            {
                requestParams.Report = new StiReport();
                requestParams.Report.LoadFromString(Encoding.UTF8.GetString(Convert.FromBase64String(report)));
            }

            var routes = requestParams.GetString(Prefix + "routes");
            if (routes != null)
                requestParams.Routes = JsonConvert.DeserializeObject<Hashtable>(Encoding.UTF8.GetString(Convert.FromBase64String(routes)));

            return requestParams;
        }
    }
}
