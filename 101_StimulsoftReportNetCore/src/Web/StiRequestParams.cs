using System;
using System.Collections;
using System.Collections.Specialized;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The parameters of a request of a Flash component on ASP.NET Core, read from the request by StiRequestParamsHelper.
    /// </summary>
    public class StiRequestParams
    {
        public Stimulsoft.System.Web.HttpContext HttpContext { get; set; }

        public StiComponentType Component { get; set; }

        public StiAction Action { get; set; }

        /// <summary>
        /// The id of the component on its page and the guid of its client: together they name the cached report.
        /// </summary>
        public string Id { get; set; }

        public string ClientGuid { get; set; }

        /// <summary>
        /// The name of the resource that a Resource request asks for.
        /// </summary>
        public string Resource { get; set; }

        /// <summary>
        /// The data sent with the request (Base64 in the request).
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// The name of the localization file that the component asks for.
        /// </summary>
        public string Localization { get; set; }

        /// <summary>
        /// The report that the request sends (a template), if any.
        /// </summary>
        public StiReport Report { get; set; }

        public StiExportFormat ExportFormat { get; set; }

        public NameValueCollection FormValues { get; set; } = new NameValueCollection();

        /// <summary>
        /// The route values of the page of the component, which its client sends back.
        /// </summary>
        public Hashtable Routes { get; set; }

        public StiCacheParams Cache { get; set; } = new StiCacheParams();

        public string GetString(string name)
        {
            if (!this.All.ContainsKey(name) || this.All[name] == null) return null;

            return this.All[name].ToString();
        }

        public object GetEnum(string name, Type type)
        {
            try
            {
                return Enum.Parse(type, this.GetString(name), true);
            }
            catch
            {
                return Enum.ToObject(type, 0);
            }
        }

        /// <summary>
        /// The values of the request by name: the "dorlarel_" values of the query and the form.
        /// </summary>
        internal Hashtable All = new Hashtable();
    }
}
