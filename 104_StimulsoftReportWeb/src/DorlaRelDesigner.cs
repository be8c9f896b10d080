using System;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The web designer: an ASP.NET control that puts the designer's client on the page and answers its requests
    /// ("dorlarel_component=Designer", the request layer of the web components):
    /// GetReport (the template to edit: the GetReport event gives it, or the report set to the control),
    /// CreateReport (a new template), SaveReport (the template that the client sends as "dorlarel_report"; the
    /// SaveReport or SaveReportAs event stores it; the answer is the saved template with the handler's error text),
    /// PreviewReport (the template, the cached one or the one sent, rendered: the viewer's data of its pages),
    /// ExportReport (the rendered template exported), GetReportCode, Exit and its resources (the client's script).
    /// The template is kept between the requests in the cache (CacheMode, ServerTimeout) under the control's id and
    /// the client's guid. The pictures that the engine draws for the preview are kept under "stimulreport_image".
    /// </summary>
    [ToolboxData("<{0}:DorlaRelDesigner runat=server></{0}:DorlaRelDesigner>")]
    [Designer(typeof(DorlaRelDesignerDesigner))]
    public class DorlaRelDesigner : WebControl, INamingContainer
    {
        #region Events
        [Description("The event occurs when the report template is requested after running the designer.")]
        public event StiReportDataEventHandler GetReport;

        [Description("The event occurs when creating a new report template.")]
        public event StiReportDataEventHandler CreateReport;

        [Description("The event occurs when saving a report template.")]
        public event StiSaveReportEventHandler SaveReport;

        [Description("The event occurs when 'saving as' a report template.")]
        public event StiSaveReportEventHandler SaveReportAs;

        [Description("The event occurs before rendering the report for preview.")]
        public event StiReportDataEventHandler PreviewReport;

        [Description("The event occurs before the exporting of the report from the preview.")]
        public event StiExportReportEventHandler ExportReport;

        [Description("The event occurs when clicking on the Exit button.")]
        public event StiReportDataEventHandler Exit;
        #endregion

        #region Properties
        [DefaultValue(StiCacheMode.ObjectCache)]
        public StiCacheMode CacheMode { get; set; } = StiCacheMode.ObjectCache;

        /// <summary>
        /// How long the template and the pictures are kept after their last use.
        /// </summary>
        public TimeSpan ServerTimeout { get; set; } = TimeSpan.FromMinutes(20);

        /// <summary>
        /// Seconds that the client waits for an answer of the server.
        /// </summary>
        [DefaultValue(30)]
        public int RequestTimeout { get; set; } = 30;

        /// <summary>
        /// The format of the pictures that the engine draws for the preview.
        /// </summary>
        [Browsable(false)]
        public ImageFormat ImageFormat { get; set; } = ImageFormat.Png;

        /// <summary>
        /// Encrypts the data of the requests (StiCrypt); off by default.
        /// </summary>
        [DefaultValue(false)]
        public bool DataEncryption { get; set; }

        [DefaultValue(StiSaveMode.Hidden)]
        public StiSaveMode SaveReportMode { get; set; } = StiSaveMode.Hidden;

        [DefaultValue(StiSaveMode.Hidden)]
        public StiSaveMode SaveReportAsMode { get; set; } = StiSaveMode.Hidden;

        /// <summary>
        /// The key under which the control keeps its objects in the cache: its id and the guid of its client.
        /// </summary>
        [Browsable(false)]
        public string CacheID => $"{ID}_{ClientGuid}";

        private string clientGuid;
        private string ClientGuid
        {
            get
            {
                if (clientGuid == null)
                    clientGuid = RequestParams.ComponentType == StiComponentType.Designer && !string.IsNullOrEmpty(RequestParams.ClientGuid)
                        ? RequestParams.ClientGuid
                        : Guid.NewGuid().ToString("N");
                return clientGuid;
            }
        }

        private StiRequestParams requestParams;
        private StiRequestParams RequestParams
        {
            get
            {
                if (requestParams == null)
                    requestParams = HttpContext.Current != null ? StiRequestParamsHelper.Get() : new StiRequestParams();
                return requestParams;
            }
        }

        private StiReport report;
        /// <summary>
        /// The template that the designer edits: set by the page before the designer runs, or the cached one.
        /// </summary>
        [Browsable(false)]
        public StiReport Report
        {
            get
            {
                if (report == null && HttpContext.Current != null)
                    report = GetCacheParams().Cache.Helper.GetReportInternal(GetCacheParams());
                return report;
            }
            set
            {
                report = value;
                if (HttpContext.Current != null)
                    GetCacheParams().Cache.Helper.SaveReportInternal(GetCacheParams(), report);
            }
        }
        #endregion

        #region Request processing
        /// <summary>
        /// The parameters of the cache of this control (its id, its client's guid, the cache mode and time out).
        /// </summary>
        private StiRequestParams GetCacheParams()
        {
            var parameters = RequestParams;
            parameters.HttpContext = HttpContext.Current;
            parameters.Id = ID;
            parameters.ClientGuid = ClientGuid;
            parameters.Cache.Mode = CacheMode == StiCacheMode.Session ? StiServerCacheMode.ObjectSession : StiServerCacheMode.ObjectCache;
            parameters.Cache.Timeout = (int)Math.Max(1, ServerTimeout.TotalMinutes);
            return parameters;
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Page == null || HttpContext.Current == null) return;
            StiCrypt.Designer = this;

            var imageKey = Page.Request.QueryString["stimulreport_image"];
            if (imageKey != null)
            {
                var image = (CacheMode == StiCacheMode.ObjectCache ? Page.Cache[imageKey] : Page.Session[imageKey]) as byte[];
                StiReportResponse.ResponseBuffer(image ?? new byte[0], "image/" + ImageFormat.ToString().ToLowerInvariant(), true, null, false);
                return;
            }

            if (RequestParams.ComponentType != StiComponentType.Designer) return;
            if (RequestParams.Action != StiAction.Resource && RequestParams.Id != ID) return;

            var result = ProcessRequest();
            if (result != null)
                StiReportResponse.ResponseBuffer(result.Data, result.ContentType, RequestParams.Action == StiAction.Resource, result.FileName, result.ShowSaveFileDialog);
        }

        private DorlaRelActionResult ProcessRequest()
        {
            var parameters = GetCacheParams();
            switch (parameters.Action)
            {
                case StiAction.Resource:
                    return StiDesignerResourcesHelper.Get(parameters);

                case StiAction.GetReport:
                    {
                        var args = new StiReportDataEventArgs(parameters, Report);
                        GetReport?.Invoke(this, args);
                        Report = args.Report ?? new StiReport();
                        return StiReportHelperFx.GetReportTemplateResult(parameters, Report, null);
                    }

                case StiAction.CreateReport:
                    {
                        var args = new StiReportDataEventArgs(parameters, new StiReport());
                        CreateReport?.Invoke(this, args);
                        Report = args.Report ?? new StiReport();
                        return StiReportHelperFx.GetReportTemplateResult(parameters, Report, null);
                    }

                case StiAction.SaveReport:
                    {
                        var args = new StiSaveReportEventArgs(parameters, parameters.Report ?? Report);
                        if (parameters.Designer.IsSaveAs) SaveReportAs?.Invoke(this, args);
                        else SaveReport?.Invoke(this, args);

                        var errorString = !string.IsNullOrEmpty(args.ErrorString) ? args.ErrorString : args.ErrorCode.ToString();
                        if (args.Report != null) Report = args.Report;
                        return StiReportHelperFx.GetReportTemplateResult(parameters, Report, errorString);
                    }

                case StiAction.PreviewReport:
                    {
                        var template = parameters.Report ?? Report;
                        if (template == null) return DorlaRelActionResult.EmptyReportResult();

                        // The preview renders a copy: the template in the cache stays a template.
                        var previewReport = new StiReport();
                        previewReport.LoadFromString(template.SaveToString());
                        previewReport.RegData(template.DataStore);
                        var args = new StiReportDataEventArgs(parameters, previewReport);
                        PreviewReport?.Invoke(this, args);
                        parameters.Report = null;
                        return StiReportHelper.ViewerResult(parameters, args.Report);
                    }

                case StiAction.ExportReport:
                    {
                        var template = parameters.Report ?? Report;
                        if (template == null) return DorlaRelActionResult.EmptyReportResult();

                        var exportReport = new StiReport();
                        exportReport.LoadFromString(template.SaveToString());
                        exportReport.RegData(template.DataStore);
                        PreviewReport?.Invoke(this, new StiReportDataEventArgs(parameters, exportReport));
                        if (!exportReport.IsRendered) exportReport.Render(false);

                        var settings = StiExportsHelper.GetExportSettings(parameters, exportReport);
                        ExportReport?.Invoke(this, new StiExportReportEventArgs(parameters, exportReport, settings));
                        return StiExportsHelper.ExportReportResult(parameters, exportReport, settings);
                    }

                case StiAction.GetReportCode:
                    parameters.Report = parameters.Report ?? Report;
                    return StiReportHelperFx.GetReportCodeResult(parameters);

                case StiAction.Exit:
                    Exit?.Invoke(this, new StiReportDataEventArgs(parameters, Report));
                    return new DorlaRelActionResult();
            }

            return null;
        }
        #endregion

        #region Render
        private string GetRequestUrl()
        {
            var url = Page.Request.Url.AbsolutePath;
            return url + "?dorlarel_component=Designer&dorlarel_id=" + HttpUtility.UrlEncode(ID) +
                   "&dorlarel_clientguid=" + ClientGuid;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page == null || HttpContext.Current == null) return;

            Page.ClientScript.RegisterClientScriptInclude(typeof(DorlaRelDesigner), "DorlaRelDesignerScript",
                Page.Request.Url.AbsolutePath + "?dorlarel_component=Designer&dorlarel_action=Resource&dorlarel_data=DorlaRelDesigner.js");
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (HttpContext.Current == null)
            {
                writer.Write("<div style=\"border: 2px solid SteelBlue; text-align: center\">Web Designer</div>");
                return;
            }

            writer.Write($"<div id=\"{ClientID}_Designer\" class=\"stiDesigner\"></div>");
            writer.Write("<script type=\"text/javascript\">");
            writer.Write($"stiDesignerInit(\"{ClientID}_Designer\", \"{HttpUtility.JavaScriptStringEncode(GetRequestUrl())}\", {RequestTimeout});");
            writer.Write("</script>");
        }
        #endregion

        /// <summary>
        /// The URL of a picture of the designer's client (a resource of the designer).
        /// </summary>
        public static string GetImageUrl(StiRequestParams requestParams, string imageName)
        {
            var path = requestParams?.HttpContext?.Request.Url.AbsolutePath ?? HttpContext.Current?.Request.Url.AbsolutePath ?? string.Empty;
            return path + "?dorlarel_component=Designer&dorlarel_action=Resource&dorlarel_data=" + HttpUtility.UrlEncode(imageName);
        }

        public DorlaRelDesigner()
        {
            DorlaRelHelper.InitWeb();
            this.Width = Unit.Percentage(100);
        }
    }
}
