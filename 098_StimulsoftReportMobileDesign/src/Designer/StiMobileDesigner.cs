using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Stimulsoft.Report.Web;

namespace Stimulsoft.Report.MobileDesign
{
    /// <summary>
    /// The mobile designer: an ASP.NET control that puts the designer's client on the page and answers its requests
    /// ("stimulsoft_mobiledesigner" = its ClientID, "stimulsoft_action", the key of the edited report "stimulsoft_key"):
    /// OpenReport (the template to edit: the GetReport event gives it, or the report set to the control; the answer is
    /// the template), SaveReport (the template that the client sends as "stimulsoft_report", Base64 of its text; the
    /// SaveReport event stores it; the answer is the saved template), and the editing commands of the report editing
    /// (AddPage, CreateComponent, ChangeRectComponent…: see RunEditCommand). The edited report is kept in the server's cache
    /// under its key (ReportGuid), with its undo steps (UndoArray), the designer's clipboard and the copied component.
    /// Its pictures are served by the designer itself ("stimulsoft_resource": blank placeholders, as no part holds them).
    /// </summary>
    [ToolboxData("<{0}:StiMobileDesigner runat=server></{0}:StiMobileDesigner>")]
    public class StiMobileDesigner : WebControl, INamingContainer
    {
        #region Events
        [Description("The event occurs when the report template is requested after running the designer.")]
        public event StiReportDataEventHandler GetReport;

        [Description("The event occurs when saving a report template.")]
        public event StiSaveReportEventHandler SaveReport;
        #endregion

        #region Properties
        /// <summary>
        /// Minutes that the edited report is kept in the server's cache after its last request.
        /// </summary>
        [DefaultValue(20)] public int ServerTimeout { get; set; } = 20;

        private string reportGuid;
        /// <summary>
        /// The key of the edited report in the server's cache: the one that the request names, else a new one.
        /// </summary>
        [Browsable(false)]
        public string ReportGuid
        {
            get
            {
                if (reportGuid == null)
                    reportGuid = HttpContext.Current?.Request.Params["stimulsoft_key"] ?? Guid.NewGuid().ToString("N");
                return reportGuid;
            }
        }

        /// <summary>
        /// The undo steps of the edited report: slot 0 holds the current position, the snapshots follow.
        /// </summary>
        [Browsable(false)]
        public ArrayList UndoArray
        {
            get => GetCached("UndoArray") as ArrayList;
            set => SetCached("UndoArray", value);
        }

        /// <summary>
        /// The components that the designer copied (the text of their group).
        /// </summary>
        [Browsable(false)]
        public string Clipboard
        {
            get => GetCached("Clipboard") as string;
            set => SetCached("Clipboard", value);
        }

        /// <summary>
        /// The component that the designer cloned (its text).
        /// </summary>
        [Browsable(false)]
        public string ComponentClone
        {
            get => GetCached("ComponentClone") as string;
            set => SetCached("ComponentClone", value);
        }

        /// <summary>
        /// The edited report (kept in the cache under ReportGuid).
        /// </summary>
        [Browsable(false)]
        public StiReport Report
        {
            get => GetCached("Report") as StiReport;
            set => SetCached("Report", value);
        }

        private object GetCached(string name) => HttpContext.Current?.Cache[$"StiMobileDesigner_{ReportGuid}_{name}"];

        private void SetCached(string name, object value)
        {
            if (HttpContext.Current == null) return;
            var key = $"StiMobileDesigner_{ReportGuid}_{name}";
            if (value == null) HttpContext.Current.Cache.Remove(key);
            else HttpContext.Current.Cache.Insert(key, value, null, System.Web.Caching.Cache.NoAbsoluteExpiration, TimeSpan.FromMinutes(ServerTimeout));
        }
        #endregion

        #region Methods
        /// <summary>
        /// The URL of a picture of the designer (served by the designer itself).
        /// </summary>
        public string GetImageUrl(string imageName)
        {
            var path = HttpContext.Current?.Request.Url.AbsolutePath ?? string.Empty;
            return path + "?stimulsoft_resource=" + HttpUtility.UrlEncode(imageName);
        }

        private static readonly byte[] BlankImage =
        {
            0x47, 0x49, 0x46, 0x38, 0x39, 0x61, 0x01, 0x00, 0x01, 0x00, 0x80, 0x00, 0x00, 0xFF, 0xFF, 0xFF,
            0x00, 0x00, 0x00, 0x21, 0xF9, 0x04, 0x01, 0x00, 0x00, 0x00, 0x00, 0x2C, 0x00, 0x00, 0x00, 0x00,
            0x01, 0x00, 0x01, 0x00, 0x00, 0x02, 0x02, 0x44, 0x01, 0x00, 0x3B
        };

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Page == null || HttpContext.Current == null) return;

            var request = Page.Request;
            if (request.QueryString["stimulsoft_resource"] == "StiMobileDesigner.js")
            {
                using (var stream = typeof(StiMobileDesigner).Assembly.GetManifestResourceStream("Stimulsoft.Report.MobileDesign.Scripts.StiMobileDesigner.js"))
                using (var reader = new System.IO.StreamReader(stream))
                    StiReportResponse.ResponseString(reader.ReadToEnd(), "text/javascript", true, null, false);
                return;
            }
            if (request.QueryString["stimulsoft_resource"] != null)
            {
                StiReportResponse.ResponseBuffer(BlankImage, "image/gif", true, null, false);
                return;
            }

            var designerId = request.QueryString["stimulsoft_mobiledesigner"];
            if (designerId != ClientID && designerId != ID) return;

            switch (request.Params["stimulsoft_action"])
            {
                case "OpenReport":
                    {
                        var args = new StiReportDataEventArgs(null, Report);
                        GetReport?.Invoke(this, args);
                        Report = args.Report ?? new StiReport();
                        UndoArray = null;
                        StiReportResponse.ResponseString(Report.SaveToString(), "text/xml", false, null, false);
                        break;
                    }

                case "SaveReport":
                    {
                        var text = request.Params["stimulsoft_report"];
                        var report = Report;
                        if (!string.IsNullOrEmpty(text))
                        {
                            report = new StiReport();
                            report.LoadFromString(Encoding.UTF8.GetString(Convert.FromBase64String(text)));
                        }
                        if (report == null)
                        {
                            StiReportResponse.ResponseString("ServerError:No report to save.", "text/plain", false, null, false);
                            break;
                        }

                        var args = new StiSaveReportEventArgs(null, report);
                        SaveReport?.Invoke(this, args);
                        Report = args.Report ?? report;
                        StiReportResponse.ResponseString(!string.IsNullOrEmpty(args.ErrorString) ? "ServerError:" + args.ErrorString : Report.SaveToString(),
                            "text/xml", false, null, false);
                        break;
                    }

                default:
                    RunEditCommand(request.Params["stimulsoft_action"], request.Params["stimulsoft_parameters"]);
                    break;
            }
        }

        /// <summary>
        /// Runs an editing command of the report editing (StiReportEdit) on the edited report: the command's values come as
        /// "stimulsoft_parameters" (Base64 of a JSON object), the answer is the command's result as JSON. An unknown command
        /// or no edited report gives no answer (the page).
        /// </summary>
        private void RunEditCommand(string action, string parameters)
        {
            var report = Report;
            if (report == null || string.IsNullOrEmpty(action)) return;

            var param = (string.IsNullOrEmpty(parameters) ? null : JSON.Decode(Encoding.UTF8.GetString(Convert.FromBase64String(parameters)))) as Hashtable ?? new Hashtable();
            var callbackResult = new Hashtable { ["command"] = action };
            report.Info.ForceDesigningMode = true;

            switch (action)
            {
                case "GetReportObject": callbackResult["reportObject"] = StiReportEdit.WriteReportInObject(report); break;
                case "AddPage": StiReportEdit.AddPage(report, param, callbackResult); break;
                case "RemovePage": StiReportEdit.RemovePage(report, param, callbackResult); break;
                case "DuplicatePage": StiReportEdit.DuplicatePage(report, param, callbackResult); break;
                case "PageMove": StiReportEdit.PageMove(report, param, callbackResult); break;
                case "CreateComponent": StiReportEdit.CreateComponent(report, param, callbackResult); break;
                case "RemoveComponent": StiReportEdit.RemoveComponent(report, param, callbackResult); break;
                case "ChangeRectComponent": StiReportEdit.ChangeRectComponent(report, param, callbackResult); break;
                case "RenameComponent": StiReportEdit.RenameComponent(report, param, callbackResult); break;
                case "ReadAllPropertiesFromString": StiReportEdit.ReadAllPropertiesFromString(report, param, callbackResult); break;
                case "SetReportProperties": StiReportEdit.SetReportProperties(report, param, callbackResult); break;
                case "SetEventValue": StiReportEdit.SetEventValue(report, param, callbackResult); break;
                case "ChangeSizeComponents": StiReportEdit.ChangeSizeComponents(report, param, callbackResult); break;
                case "AlignToGridComponents": StiReportEdit.AlignToGridComponents(report, param, callbackResult); break;
                case "ChangeArrangeComponents": StiReportEdit.ChangeArrangeComponents(report, param, callbackResult); break;
                case "CreateTextComponentFromDictionary": StiReportEdit.CreateTextComponentFromDictionary(report, param, callbackResult); break;
                case "CreateImageComponentFromDictionary": StiReportEdit.CreateImageComponentFromDictionary(report, param, callbackResult); break;
                case "CreateDataComponentFromDictionary": StiReportEdit.CreateDataComponentFromDictionary(report, param, callbackResult); break;
                case "SetToClipboard": StiReportEdit.SetToClipboard(this, report, param, callbackResult); break;
                case "GetFromClipboard": StiReportEdit.GetFromClipboard(this, report, param, callbackResult); break;
                case "CreateMovingCopyComponent": StiReportEdit.CreateMovingCopyComponent(this, report, param, callbackResult); break;
                default: return;
            }

            Report = report;
            StiReportResponse.ResponseString(JSON.Encode(callbackResult), "application/json", false, null, false);
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            Controls.Add(new StiToolBar(this));
            Controls.Add(new StiToolBox(this));
            Controls.Add(new StiPropertiesPanel(this));
            Controls.Add(new StiPaintPanel(this));
            Controls.Add(new StiZoomPanel(this));
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            EnsureChildControls();
            base.RenderContents(writer);
            if (HttpContext.Current == null) return;

            var url = Page.Request.Url.AbsolutePath + "?stimulsoft_mobiledesigner=" + HttpUtility.UrlEncode(ClientID) + "&stimulsoft_key=" + ReportGuid;
            writer.Write("<script type=\"text/javascript\">");
            writer.Write($"var {ClientID}_Url = \"{HttpUtility.JavaScriptStringEncode(url)}\";");
            writer.Write("</script>");
            // The client (a stand-in script) opens the template and saves it.
            writer.Write($"<script type=\"text/javascript\" src=\"{GetImageUrl("StiMobileDesigner.js")}\"></script>");
            writer.Write($"<script type=\"text/javascript\">stiMobileDesignerInit(\"{ClientID}\", {ClientID}_Url);</script>");
        }
        #endregion

        public StiMobileDesigner()
        {
            StiOptions.Configuration.IsWeb = true;
            this.Width = Unit.Percentage(100);
        }
    }
}
