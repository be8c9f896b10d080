using System;
using System.Collections;
using System.Collections.Specialized;
using System.Web;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The parameters of a request of a web component, read from the request by StiRequestParamsHelper.
    /// </summary>
    public class StiRequestParams
    {
        public HttpContext HttpContext { get; set; }

        public StiComponentType ComponentType { get; set; }

        /// <summary>
        /// The HTTP method of the request (GET, POST).
        /// </summary>
        public string HttpMethod { get; set; }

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
        /// The report that the request sends (a template or a document), if any.
        /// </summary>
        public StiReport Report { get; set; }

        public StiExportFormat ExportFormat { get; set; }

        /// <summary>
        /// The export settings that the request sends, by the names of the properties of the export settings.
        /// </summary>
        public Hashtable ExportSettings { get; set; }

        public NameValueCollection FormValues { get; set; }

        /// <summary>
        /// The route values of the page of the component, which its client sends back.
        /// </summary>
        public Hashtable Routes { get; set; }

        public StiScriptsParams Scripts { get; set; } = new StiScriptsParams();

        public StiViewerParams Viewer { get; set; } = new StiViewerParams();

        public StiCacheParams Cache { get; set; } = new StiCacheParams();

        public StiInteractionParams Interaction { get; set; } = new StiInteractionParams();

        public StiDesignerParams Designer { get; set; } = new StiDesignerParams();

        public StiServerParams Server { get; set; } = new StiServerParams();

        /// <summary>
        /// The cloud plan that a page's GetReport handler names for the report (the Navigator's share page: "Trial" on the
        /// server's build); this viewer limits nothing by it.
        /// </summary>
        public string CloudPlanIdent { get; set; }

        public string GetString(string name)
        {
            if (!this.All.ContainsKey(name) || this.All[name] == null) return null;

            return this.All[name].ToString();
        }

        public Hashtable GetHashtable(string name)
        {
            return this.All[name] as Hashtable;
        }

        public ArrayList GetArray(string name)
        {
            return this.All[name] as ArrayList;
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
        /// The values of the request by name: the "dorlarel_" values of the query and the form, and the
        /// members of the JSON parameters.
        /// </summary>
        internal Hashtable All = new Hashtable();
    }
}
