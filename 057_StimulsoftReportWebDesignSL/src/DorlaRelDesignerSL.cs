/*
 * Hosts a Silverlight report designer inside an ASP.NET page and answers the HTTP callbacks that
 * the designer sends back to the same page. On a normal request, RenderContents writes the
 * Silverlight object tag. That tag's source and initParams point at the current URL with a
 * stimulsoft_designersl parameter added. A callback is recognised in OnInit by its
 * stimulsoft_designersl or stimulsoft_viewersl query value and routed to one Server* handler. The
 * handler writes the whole reply through ResponseBuffer, which ends the response. Between
 * callbacks, reports and export data live in Page.Cache or Session under a 16-character key,
 * depending on CacheMode. The page takes part through the public events, which supply reports,
 * preview data and restrictions.
 */
#region Using directives

using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Web;
using System.Web.UI;
using System.Text;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Cloud.GoogleDocs;
using Stimulsoft.Report.Engine;

#endregion

namespace Stimulsoft.Report.WebDesignSL
{
    /// <summary>
    /// Each designer callback is a separate request to the same page, so state kept between
    /// requests lives in Page.Cache or Session under ReportGuid rather than in instance fields.
    /// </summary>
    [ToolboxBitmap(typeof(DorlaRelDesignerSL), "Toolbox.StiDesignerSLControl.bmp")]
    [ToolboxData("<{0}:DorlaRelDesignerSL runat=server></{0}:DorlaRelDesignerSL>")]
    [DefaultProperty("Text")]
    public class DorlaRelDesignerSL : WebControl
    {
        #region Enums
        /// <summary>
        /// Chooses where reports and export data are stored between callbacks. Page uses Page.Cache
        /// with a sliding expiration and low priority. Session stores them in session state, with
        /// no expiration set by this class.
        /// </summary>
        public enum StiCacheMode
        {
            Page = 0,
            Session = 1
        }

        public enum StiImageQuality
        {
            Lo = 0,
            Normal = 1,
            High = 2
        }

        public enum StiSaveMode
        {
            Server = 0,
            Client = 1
        }

        public enum StiZoomMode
        {
            Default = 0,
            OnePage = 1,
            TwoPages = 2,
            PageWidth = 3
        }
        #endregion

        #region Fields
        /// <summary>
        /// Empty means no key has been chosen yet; the ReportGuid getter then creates one on first
        /// read.
        /// </summary>
        private string reportGuid = string.Empty;
        private StiImageQuality imageQuality = StiImageQuality.Normal;
        private StiSilverlightThemes themeName = StiSilverlightThemes.DefaultTheme;
        /// <summary>
        /// When null or empty, RenderContents points the Silverlight source at the package embedded
        /// in this assembly instead.
        /// </summary>
        private string designerSource = null;
        private string designerSplashScreenSource = null;
        private string designerSplashScreenProgressChangedMethodName = null;
        private DataSet previewDataSet = null;
        private StiPageLoadingMode pageLoadingMode = StiPageLoadingMode.AllPages;
        private bool autoMaximize = false;
        private StiCacheMode cacheMode = StiCacheMode.Page;
        /// <summary>
        /// Backing field for Report. Several handlers assign it directly, which skips the setter
        /// and so stores nothing in cache or session.
        /// </summary>
        private StiReport report = null;
        /// <summary>
        /// Ten minutes. Used as the sliding expiration whenever a report is put into Page.Cache;
        /// Session entries do not use it.
        /// </summary>
        private TimeSpan serverTimeout = new TimeSpan(0, 10, 0);
        #endregion

        #region Properties
        [Browsable(false)]
        /// <summary>
        /// Gets or sets the URL to the file with a design report form.
        /// </summary>
        public string DesignerSource
        {
            get
            {
                return this.designerSource;
            }
            set
            {
                this.designerSource = value;
            }
        }

        [Browsable(false)]
        /// <summary>
        /// Gets or sets the URL to the file with a splashscreen image.
        /// </summary>
        public string DesignerSplashScreenSource
        {
            get
            {
                return this.designerSplashScreenSource;
            }
            set
            {
                this.designerSplashScreenSource = value;
            }
        }

        [Browsable(false)]
        /// <summary>
        /// Gets or sets the progress change function for a design report form.
        /// </summary>
        public string DesignerSplashScreenProgressChangedMethodName
        {
            get
            {
                return this.designerSplashScreenProgressChangedMethodName;
            }
            set
            {
                this.designerSplashScreenProgressChangedMethodName = value;
            }
        }

        [Browsable(false)]
        /// <summary>
        /// Gets or sets a guid of the current rendered report.
        /// </summary>
        public string ReportGuid
        {
            get
            {
                // Takes the 32 hex digits of a new GUID with hyphens removed and keeps the first
                // 16. The key is created once per control instance unless assigned. It is the key
                // used by the Report property, by the one-page preview, and by the ReportGuid
                // passed to the client in initParams.
                if (this.reportGuid == string.Empty) this.reportGuid = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 16);
                return this.reportGuid;
            }
            set 
            {
                this.reportGuid = value;
            }
        }

        [Browsable(false)]
        /// <summary>
        /// Gets or sets a DataSet for preview.
        /// </summary>
        public DataSet PreviewDataSet
        {
            get
            {
                return this.previewDataSet;
            }
            set
            {
                this.previewDataSet = value;
            }
        }

        [Category("Settings")]
        /// <summary>
        /// Gets or sets a quality of generated images.
        /// </summary>
        public StiImageQuality ImageQuality
        {
            get
            {
                return this.imageQuality;
            }
            set
            {
                this.imageQuality = value;
            }
        }

        [DefaultValue(StiPageLoadingMode.AllPages)]
        [Category("Settings")]
        /// <summary>
        /// Gets or sets a value which indicates how a viewer will load a report, all at once or only when it is needed.
        /// </summary>
        public StiPageLoadingMode PageLoadingMode
        {
            get
            {
                return this.pageLoadingMode;
            }
            set
            {
                this.pageLoadingMode = value;
            }
        }

        [DefaultValue(StiSilverlightThemes.DefaultTheme)]
        [Category("Settings")]
        /// <summary>
        /// Gets or sets a name of viewer's theme.
        /// </summary>
        public StiSilverlightThemes ThemeName
        {
            get
            {
                return this.themeName;
            }
            set
            {
                this.themeName = value;
            }
        }

        /// <summary>
        /// Sent to the client only when true, as an empty AutoMaximize element inside the MainMenu
        /// section of the configuration.
        /// </summary>
        [Category("Settings")]
        public bool AutoMaximize
        {
            get
            {
                return this.autoMaximize;
            }
            set
            {
                this.autoMaximize = value;
            }
        }

        [DefaultValue(StiCacheMode.Page)]
        [Category("Settings")]
        public StiCacheMode CacheMode
        {
            get
            {
                return this.cacheMode;
            }
            set
            {
                this.cacheMode = value;
            }
        }

        internal static bool IsDesignMode
        {
            get
            {
                // True whenever there is no current HTTP context, that is, outside a web request.
                return HttpContext.Current == null;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised before each preview render or variable preparation so the page can supply data;
        /// OnPreviewDataSet decides what is taken back.
        /// </summary>
        public event StiPreviewDataSetEventHandler GetPreviewDataSet = null;
        /// <summary>
        /// A handler sets PreviewDataSet to supply data. Report is read-only and carries the
        /// control's report field as it was at the moment of raising.
        /// </summary>
        public class StiPreviewDataSetEventArgs : EventArgs
        {
            private DataSet previewDataSet;
            /// <summary>
            /// DataSet for Preview.
            /// </summary>
            public DataSet PreviewDataSet
            {
                get
                {
                    return this.previewDataSet;
                }
                set
                {
                    this.previewDataSet = value;
                }
            }

            private StiReport report;
            /// <summary>
            /// Report.
            /// </summary>
            public StiReport Report
            {
                get
                {
                    return this.report;
                }
            }

            /// <summary>
            /// Creates the new instance of StiPreviewDataSetEventArgs.
            /// </summary>
            /// <param name="previewDataSet">DataSet for Preview.</param>
            /// <param name="report">Report.</param>
            public StiPreviewDataSetEventArgs(DataSet previewDataSet, StiReport report)
            {
                this.previewDataSet = previewDataSet;
                this.report = report;
            }
        }
        public delegate void StiPreviewDataSetEventHandler(object sender, StiPreviewDataSetEventArgs e);
        private void InvokePreviewDataSet()
        {
            // Passes the report backing field, not the Report getter, so handlers may receive null
            // when nothing has been loaded in this request.
            OnPreviewDataSet(new StiPreviewDataSetEventArgs(this.previewDataSet, this.report));
        }
        /// <summary>
        /// Event occurs when need set PreviewDataSet property.
        /// </summary>
        /// <param name="e">The event instance containing data related to this event.</param>
        protected virtual void OnPreviewDataSet(StiPreviewDataSetEventArgs e)
        {
            // e.PreviewDataSet is copied back only when a handler is attached. Without one,
            // PreviewDataSet keeps whatever value it already had.
            if (this.GetPreviewDataSet != null)
            {
                this.GetPreviewDataSet(this, e);
                this.PreviewDataSet = e.PreviewDataSet;
            }
        }

        /// <summary>
        /// An attached handler is announced to the client as OpenReportEventAttached. The handler
        /// must fill e.Report, otherwise ServerOpenReport replies with an empty string.
        /// </summary>
        public event StiOpenReportEventHandler OpenReport = null;
        public class StiOpenReportEventArgs : EventArgs
        {
            private StiReport report;
            /// <summary>
            /// Instance of Stimulsoft.Report.StiReport, Should be filled.
            /// </summary>
            public StiReport Report
            {
                get
                {
                    return this.report;
                }
                set
                {
                    this.report = value;
                }
            }

            /// <summary>
            /// Creates the new instance of StiOpenReportEventArgs.
            /// </summary>
            public StiOpenReportEventArgs()
            {
            }
        }
        public delegate void StiOpenReportEventHandler(object sender, StiOpenReportEventArgs e);
        private void InvokeOpenReport(StiOpenReportEventArgs e)
        {
            OnOpenReport(e);
        }
        protected virtual void OnOpenReport(StiOpenReportEventArgs e)
        {
            if (this.OpenReport != null)
                this.OpenReport(this, e);
        }

        /// <summary>
        /// Raised after the client's report bytes have been loaded into a new StiReport. The reply
        /// to the client is empty whatever the handler does.
        /// </summary>
        public event StiSaveReportEventHandler SaveReport = null;
        public class StiSaveReportEventArgs : EventArgs
        {
            private StiReport report;
            /// <summary>
            /// Instance of Stimulsoft.Report.StiReport, SHould be filled.
            /// </summary>
            public StiReport Report
            {
                get
                {
                    return this.report;
                }
                set
                {
                    this.report = value;
                }
            }

            /// <summary>
            /// Creates the new instance of StiSaveReportEventArgs.
            /// </summary>
            public StiSaveReportEventArgs(StiReport report)
            {
                this.report = report;
            }
        }
        public delegate void StiSaveReportEventHandler(object sender, StiSaveReportEventArgs e);
        private void InvokeSaveReport(StiSaveReportEventArgs e)
        {
            OnSaveReport(e);
        }
        protected virtual void OnSaveReport(StiSaveReportEventArgs e)
        {
            if (this.SaveReport != null)
                this.SaveReport(this, e);
        }

        /// <summary>
        /// Shares the argument and delegate types with SaveReport; only the event and the
        /// SaveReportAsEventAttached configuration flag differ.
        /// </summary>
        public event StiSaveReportEventHandler SaveReportAs = null;
        private void InvokeSaveReportAs(StiSaveReportEventArgs e)
        {
            OnSaveReportAs(e);
        }
        protected virtual void OnSaveReportAs(StiSaveReportEventArgs e)
        {
            if (this.SaveReportAs != null)
                this.SaveReportAs(this, e);
        }

        /// <summary>
        /// Lets the page supply the report for the GetReport command. If e.Report stays null, the
        /// control falls back to its Report property.
        /// </summary>
        public event StiGetReportEventHandler GetReport = null;
        public class StiGetReportEventArgs : EventArgs
        {
            private StiReport report;
            /// <summary>
            /// Instance of Stimulsoft.Report.StiReport, Should be filled.
            /// </summary>
            public StiReport Report
            {
                get
                {
                    return this.report;
                }
                set
                {
                    this.report = value;
                }
            }

            /// <summary>
            /// Creates the new instance of StiGetReportEventArgs.
            /// </summary>
            public StiGetReportEventArgs()
            {
            }
        }
        public delegate void StiGetReportEventHandler(object sender, StiGetReportEventArgs e);
        private void InvokeGetReport(StiGetReportEventArgs e)
        {
            OnGetReport(e);
        }
        protected virtual void OnGetReport(StiGetReportEventArgs e)
        {
            if (this.GetReport != null)
                this.GetReport(this, e);
        }


        /// <summary>
        /// Raised just before a preview render with the compiled report, so the page can adjust the
        /// object that is actually rendered.
        /// </summary>
        public event StiProcessReportBeforeRenderEventHandler ProcessReportBeforeRender = null;
        public class StiProcessReportBeforeRenderEventArgs : EventArgs
        {
            private StiReport report;
            /// <summary>
            /// Instance of Stimulsoft.Report.StiReport class, SHould be filled.
            /// </summary>
            public StiReport Report
            {
                get
                {
                    return this.report;
                }
            }

            /// <summary>
            /// Creates the new instance of StiProcessReportBeforeRenderEventArgs.
            /// </summary>
            public StiProcessReportBeforeRenderEventArgs(StiReport report)
            {
                this.report = report;
            }
        }
        public delegate void StiProcessReportBeforeRenderEventHandler(object sender, StiProcessReportBeforeRenderEventArgs e);
        private void InvokeProcessReportBeforeRender(StiReport report)
        {
            OnProcessReportBeforeRender(new StiProcessReportBeforeRenderEventArgs(report));
        }
        protected virtual void OnProcessReportBeforeRender(StiProcessReportBeforeRenderEventArgs e)
        {
            if (this.ProcessReportBeforeRender != null)
                this.ProcessReportBeforeRender(this, e);
        }


        /// <summary>
        /// Raised once per LoadConfiguration. Restrictions added to e.Restrictions are sent to the
        /// client in a Restrictions section.
        /// </summary>
        public event StiInitRestrictionsEventHandler InitRestrictions = null;
        public class StiInitRestrictionsEventArgs : EventArgs
        {
            /// <summary>
            /// Internal so ServerLoadConfiguration can read its values dictionary directly. Each
            /// argument object starts with a fresh, empty set.
            /// </summary>
            internal StiRestrictions restrictions = new StiRestrictions();
            public StiRestrictions Restrictions
            {
                get
                {
                    return this.restrictions;
                }
            }

            /// <summary>
            /// Creates the new instance of StiInitRestrictionsEventArgs.
            /// </summary>
            public StiInitRestrictionsEventArgs()
            {
            }
        }
        public delegate void StiInitRestrictionsEventHandler(object sender, StiInitRestrictionsEventArgs e);
        private void InvokeInitRestrictions(StiInitRestrictionsEventArgs e)
        {
            OnInitRestrictions(e);
        }
        protected virtual void OnInitRestrictions(StiInitRestrictionsEventArgs e)
        {
            if (this.InitRestrictions != null)
                this.InitRestrictions(this, e);
        }
        #endregion

        public DorlaRelDesignerSL()
        {
        }

        #region Methods
        /// <summary>
        /// Replaces parentheses and spaces with their _xHHHH_ escapes so the text can serve as an
        /// XML element name; for example, "A (B)" becomes "A_x0020__x0028_B_x0029_". Other
        /// characters pass through unchanged.
        /// </summary>
        private string CheckName(string name)
        {
            return name.Replace("(", "_x0028_").Replace(")", "_x0029_").Replace(" ", "_x0020_");
        }

        #region ServerLoad
        /// <summary>
        /// Builds the XmlResult configuration document and sends it as the whole response. Most
        /// option elements are written only when the option is off, so their presence means
        /// disabled. The GoogleDocs, event-attached, AutoMaximize, ExitUrl and PageLoadingMode
        /// elements work the other way and are written only when the feature is on.
        /// </summary>
        private void ServerLoadConfiguration()
        {
            System.Globalization.CultureInfo oldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Fixes the thread culture to en-US while the document is written, so
            // culture-sensitive formatting of values is the same on every server. The previous
            // culture is restored just before the response is written.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

            var writer = new StiXmlWriter();
            writer.WriteStartElement("XmlResult");

            writer.WriteStartElementAndContent("IsSilverlight40", false);
            writer.WriteStartElementAndContent("Localization", this.localization);
            
            PrepareListLanguages(ref writer);
            
            // The count attribute is the size of the whole service container. Child elements,
            // named by each service's full type name, are written only for enabled services that
            // are not StiUndefinedDatabase, so count can exceed the number of children.
            StiServiceContainer databases = (StiServiceContainer)StiConfig.Services.GetServices(typeof(PriviVel));
            writer.WriteStartElement("Databases");            
            writer.WriteSimpleAttribute("count", databases.Count);
            foreach (PriviVel database in databases)
            {
                if (!(database is StiUndefinedDatabase))
                {
                    if (database.ServiceEnabled)
                        writer.WriteStartElementAndSimpleEndElement(database.GetType().FullName);
                }
            }
            writer.WriteEndElement();

            writer.WriteStartElement("MainMenu");
            // From here to the end of MainMenu, an empty element means the menu item is disabled;
            // for example, NewEnabled present means New is turned off.
            if (!DorlaRelDesignerSLOptions.Designer.CodeTabVisible)
                writer.WriteStartElementAndEmptyContent("CodeTabVisible");
            if (!DorlaRelDesignerSLOptions.Menu.NewEnabled)
                writer.WriteStartElementAndEmptyContent("NewEnabled");
            if (!DorlaRelDesignerSLOptions.Menu.ReportEnabled)
                writer.WriteStartElementAndEmptyContent("ReportEnabled");
            if (!DorlaRelDesignerSLOptions.Menu.PageEnabled)
                writer.WriteStartElementAndEmptyContent("PageEnabled");
            if (!DorlaRelDesignerSLOptions.Menu.DesignerEnabled)
                writer.WriteStartElementAndEmptyContent("DesignerEnabled");
            if (!DorlaRelDesignerSLOptions.Menu.SaveReportEnabled)
                writer.WriteStartElementAndEmptyContent("SaveReportEnabled");
            if (!DorlaRelDesignerSLOptions.Menu.SaveReportAsEnabled)
                writer.WriteStartElementAndEmptyContent("SaveReportAsEnabled");
            // These two are inverted: the element appears when the GoogleDocs menu item is
            // enabled.
            if (DorlaRelDesignerSLOptions.Menu.OpenReportFromGoogleDocsEnabled)
                writer.WriteStartElementAndEmptyContent("OpenReportFromGoogleDocsEnabled");
            if (DorlaRelDesignerSLOptions.Menu.SaveReportAsToGoogleDocsEnabled)
                writer.WriteStartElementAndEmptyContent("SaveReportAsToGoogleDocsEnabled");
            if (!DorlaRelDesignerSLOptions.Menu.OpenReportEnabled)
                writer.WriteStartElementAndEmptyContent("OpenReportEnabled");
            if (!DorlaRelDesignerSLOptions.Menu.CloseEnabled)
                writer.WriteStartElementAndEmptyContent("CloseEnabled");
            if (!DorlaRelDesignerSLOptions.Menu.SavePageAsEnabled)
                writer.WriteStartElementAndEmptyContent("SavePageAsEnabled");
            if (!DorlaRelDesignerSLOptions.Menu.OpenPageEnabled)
                writer.WriteStartElementAndEmptyContent("OpenPageEnabled");
            if (!DorlaRelDesignerSLOptions.Menu.DeletePageEnabled)
                writer.WriteStartElementAndEmptyContent("DeletePageEnabled");
            if (!DorlaRelDesignerSLOptions.Menu.OptionsEnabled)
                writer.WriteStartElementAndEmptyContent("OptionsEnabled");
            if (!DorlaRelDesignerSLOptions.Menu.CheckIssuesEnabled)
                writer.WriteStartElementAndEmptyContent("CheckIssuesEnabled");
            if (!DorlaRelDesignerSLOptions.Menu.ExitEnabled)
                writer.WriteStartElementAndEmptyContent("ExitEnabled");
            // These report whether Open, Save and Save As handlers are attached to this control,
            // because those commands only do useful work through the events.
            if (this.OpenReport != null)
                writer.WriteStartElementAndEmptyContent("OpenReportEventAttached");
            if (this.SaveReport != null)
                writer.WriteStartElementAndEmptyContent("SaveReportEventAttached");
            if (this.SaveReportAs != null)
                writer.WriteStartElementAndEmptyContent("SaveReportAsEventAttached");
            if (!DorlaRelDesignerSLOptions.Menu.OptionsEnabled)
                writer.WriteStartElementAndEmptyContent("OptionsEnabled");

            // Only OnePage is sent, as its integer value; the default AllPages writes nothing.
            if (this.pageLoadingMode == StiPageLoadingMode.OnePage)
                writer.WriteStartElementAndContent("PageLoadingMode", (int)this.pageLoadingMode);
            // Sent only when ExitUrl is non-empty; the empty default leaves the element out.
            if (!string.IsNullOrEmpty(this.ExitUrl))
                writer.WriteStartElementAndContent("ExitUrl", this.ExitUrl);
            if (this.AutoMaximize)
                writer.WriteStartElementAndEmptyContent("AutoMaximize");
            writer.WriteEndElement();

            writer.WriteStartElement("Viewer");
            // Viewer toolbar and export buttons follow the same rule: the element is present when
            // the button is hidden.
            if (!DorlaRelDesignerSLOptions.Viewer.ShowReportPrintButton)
                writer.WriteStartElementAndEmptyContent("ShowReportPrintButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowReportPrintToPrinterButton)
                writer.WriteStartElementAndEmptyContent("ShowReportPrintToPrinterButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowReportPrintToPdfButton)
                writer.WriteStartElementAndEmptyContent("ShowReportPrintToPdfButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowReportPrintToXpsButton)
                writer.WriteStartElementAndEmptyContent("ShowReportPrintToXpsButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowReportOpenButton)
                writer.WriteStartElementAndEmptyContent("ShowReportOpenButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowReportSaveButton)
                writer.WriteStartElementAndEmptyContent("ShowReportSaveButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowPageNewButton)
                writer.WriteStartElementAndEmptyContent("ShowPageNewButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowPageDeleteButton)
                writer.WriteStartElementAndEmptyContent("ShowPageDeleteButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowPageDesignButton)
                writer.WriteStartElementAndEmptyContent("ShowPageDesignButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowPageSizeButton)
                writer.WriteStartElementAndEmptyContent("ShowPageSizeButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowPageFirstButton)
                writer.WriteStartElementAndEmptyContent("ShowPageFirstButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowPagePreviousButton)
                writer.WriteStartElementAndEmptyContent("ShowPagePreviousButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowPageGoToButton)
                writer.WriteStartElementAndEmptyContent("ShowPageGoToButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowPageNextButton)
                writer.WriteStartElementAndEmptyContent("ShowPageNextButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowPageLastButton)
                writer.WriteStartElementAndEmptyContent("ShowPageLastButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowBookmarksPanel)
                writer.WriteStartElementAndEmptyContent("ShowBookmarksPanel");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowToolFindButton)
                writer.WriteStartElementAndEmptyContent("ShowToolFindButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowToolEditorButton)
                writer.WriteStartElementAndEmptyContent("ShowToolEditorButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowFullScreenButton)
                writer.WriteStartElementAndEmptyContent("ShowFullScreenButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowZoomOnePageButton)
                writer.WriteStartElementAndEmptyContent("ShowZoomOnePageButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowZoomTwoPagesButton)
                writer.WriteStartElementAndEmptyContent("ShowZoomTwoPagesButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowZoomPageWidthButton)
                writer.WriteStartElementAndEmptyContent("ShowZoomPageWidthButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowSliderZoomControl)
                writer.WriteStartElementAndEmptyContent("ShowSliderZoomControl");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowPageViewSingleModeButton)
                writer.WriteStartElementAndEmptyContent("ShowPageViewSingleModeButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowPageViewContinuousModeButton)
                writer.WriteStartElementAndEmptyContent("ShowPageViewContinuousModeButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowPageViewMultipleModeButton)
                writer.WriteStartElementAndEmptyContent("ShowPageViewMultipleModeButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowMainToolBar)
                writer.WriteStartElementAndEmptyContent("ShowMainToolBar");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowDocumentButton)
                writer.WriteStartElementAndEmptyContent("ShowDocumentButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowDocumentButton)
                writer.WriteStartElementAndEmptyContent("ShowDocumentButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowPdfButton)
                writer.WriteStartElementAndEmptyContent("ShowPdfButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowXpsButton)
                writer.WriteStartElementAndEmptyContent("ShowXpsButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowPpt2007Button)
                writer.WriteStartElementAndEmptyContent("ShowPpt2007Button");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowHtml5Button)
                writer.WriteStartElementAndEmptyContent("ShowHtml5Button");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowMhtButton)
                writer.WriteStartElementAndEmptyContent("ShowMhtButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowTextButton)
                writer.WriteStartElementAndEmptyContent("ShowTextButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowRtfButton)
                writer.WriteStartElementAndEmptyContent("ShowRtfButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowWord2007Button)
                writer.WriteStartElementAndEmptyContent("ShowWord2007Button");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowOpenDocumentWriter)
                writer.WriteStartElementAndEmptyContent("ShowOpenDocumentWriter");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowExcelButton)
                writer.WriteStartElementAndEmptyContent("ShowExcelButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowExcelXml)
                writer.WriteStartElementAndEmptyContent("ShowExcelXml");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowExcel2007)
                writer.WriteStartElementAndEmptyContent("ShowExcel2007");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowOpenDocumentCalc)
                writer.WriteStartElementAndEmptyContent("showExcel2007");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowCsvButton)
                writer.WriteStartElementAndEmptyContent("ShowCsvButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowDbfButton)
                writer.WriteStartElementAndEmptyContent("ShowDbfButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowXmlButton)
                writer.WriteStartElementAndEmptyContent("ShowXmlButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowDifButton)
                writer.WriteStartElementAndEmptyContent("ShowDifButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowSylkButton)
                writer.WriteStartElementAndEmptyContent("ShowSylkButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowBmpButton)
                writer.WriteStartElementAndEmptyContent("ShowBmpButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowGifButton)
                writer.WriteStartElementAndEmptyContent("ShowGifButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowPcxButton)
                writer.WriteStartElementAndEmptyContent("ShowPcxButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowJpegButton)
                writer.WriteStartElementAndEmptyContent("ShowJpegButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowPngButton)
                writer.WriteStartElementAndEmptyContent("ShowPngButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowTiffButton)
                writer.WriteStartElementAndEmptyContent("ShowTiffButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowMetafile)
                writer.WriteStartElementAndEmptyContent("ShowMetafile");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowSvgButton)
                writer.WriteStartElementAndEmptyContent("ShowSvgButton");
            if (!DorlaRelDesignerSLOptions.Viewer.ShowSvgzButton)
                writer.WriteStartElementAndEmptyContent("ShowSvgzButton");
            // These three are always written, as the text of ToString under the en-US culture set
            // above.
            writer.WriteStartElementAndContent("SaveMode", DorlaRelDesignerSLOptions.Viewer.SaveMode.ToString());
            writer.WriteStartElementAndContent("ZoomMode", DorlaRelDesignerSLOptions.Viewer.ZoomMode.ToString());
            writer.WriteStartElementAndContent("Zoom", DorlaRelDesignerSLOptions.Viewer.Zoom.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("Dictionary");
            // An element here means the designer may not modify connections or, respectively, data
            // sources.
            if (!DorlaRelDesignerSLOptions.Dictionary.AllowModifyConnections)
                writer.WriteStartElementAndEmptyContent("AllowModifyConnections");
            if (!DorlaRelDesignerSLOptions.Dictionary.AllowModifyDataSources)
                writer.WriteStartElementAndEmptyContent("AllowModifyDataSources");
            writer.WriteEndElement();

            // Restrictions are requested on every configuration load. The section is omitted when
            // no handler added any entry.
            StiInitRestrictionsEventArgs e = new StiInitRestrictionsEventArgs();
            this.InvokeInitRestrictions(e);
            if (e.restrictions.values != null && e.restrictions.values.Count > 0)
            {
                writer.WriteStartElement("Restrictions");
                // Each value is read as an object array whose first two items are cast to int and
                // written as dt and t. The key is passed through
                // StiDesignerDatabaseBuildHelper.CheckName and written as n.
                foreach (string str in e.restrictions.values.Keys)
                {
                    object[] array = e.restrictions.values[str] as object[];
                    writer.WriteStartElement("r");
                    writer.WriteStartElementAndContent("n", StiDesignerDatabaseBuildHelper.CheckName(str));
                    writer.WriteStartElementAndContent("dt", (int)array[0]);
                    writer.WriteStartElementAndContent("t", (int)array[1]);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }

            writer.WriteEndElement();   //end XmlResult

            writer.IsEncodeString = true;
            string xmlResultConfiguration = writer.ToString();
            writer = null;

            System.Threading.Thread.CurrentThread.CurrentCulture = oldCulture;

            this.ResponseData(xmlResultConfiguration);
        }

        /// <summary>
        /// Adds a Localizations element with one child per *.xml file in the application's
        /// Localization folder. Each child is named after the file's native language name and holds
        /// the file name. A missing folder, or one without XML files, writes nothing, so the client
        /// then gets no language list.
        /// </summary>
        private void PrepareListLanguages(ref StiXmlWriter writer)
        {
            string locDirectory = System.AppDomain.CurrentDomain.BaseDirectory + @"Localization\";
            if (!Directory.Exists(locDirectory)) return;

            DirectoryInfo info = new DirectoryInfo(locDirectory);
            if (info != null)
            {
                FileInfo[] files = info.GetFiles("*.xml");
                if ((files == null) || (files.Length == 0)) return;

                writer.WriteStartElement("Localizations");
                for (int index = 0; index < files.Length; index++)
                {
                    FileInfo file = files[index];
                    string englishName;
                    string nativeName;
                    string twoLetterName;
                    StiLocalization.GetParam(locDirectory + file.Name, out englishName, out nativeName, out twoLetterName);                    
                    // Native names can contain spaces and parentheses, so CheckName turns them
                    // into valid element names. The content is the bare file name, a form that
                    // GetLanguageFile accepts for LoadLanguage.
                    writer.WriteStartElementAndContent(CheckName(nativeName), file.Name);
                }

                writer.WriteEndElement();//end Localizations
            }
        }

        /// <summary>
        /// The decoded post becomes the ReportGuid, so a report cached earlier under that key can
        /// be found. A GetReport handler takes precedence. Otherwise the Report getter is used, and
        /// when nothing is cached it creates an empty report, which is what the client then
        /// receives.
        /// </summary>
        private void ServerGetReport(string postString)
        {
            this.reportGuid = StiEncodingHelper.DecodeString(postString);

            StiGetReportEventArgs e = new StiGetReportEventArgs();
            this.InvokeGetReport(e);

            StiReport report = null;
            if (e.Report != null) report = e.Report;
            else report = this.Report;

            if (report != null)
            {
                // Sent as Base64 of the saved report bytes, the same format ServerSaveReport
                // decodes.
                string reportString = Convert.ToBase64String(report.SaveToByteArray());
                this.ResponseData(reportString);
            }
            else this.ResponseData(" ");
        }

        private void ServerLoadLanguage(string postString)
        {
            // Language files are sent with content type text and no caching; an empty array gives
            // an empty body.
            this.ResponseBuffer(GetLanguageFile(postString), "text", 0);
        }

        /// <summary>
        /// Returns the raw bytes of a localization file, or an empty array when the name is
        /// rejected or the file does not exist.
        /// </summary>
        private byte[] GetLanguageFile(string postString)
        {
            string fileName = StiEncodingHelper.DecodeString(postString).ToLower();
            // The decoded, lower-cased name must be a bare file name. Any '..', slash, backslash
            // or colon gives an empty result, so only files directly inside the Localization
            // folder are looked up.
            if (fileName.IndexOf("..") >= 0 || fileName.IndexOfAny(new char[] { '/', '\\', ':' }) >= 0) return new byte[] { };
            // Example: a posted "De" becomes "de" and then "de.xml"; "de.xml" is kept as it is.
            if (!fileName.EndsWith(".xml")) fileName = fileName + ".xml";
            string fileNameWithPath = System.AppDomain.CurrentDomain.BaseDirectory + "\\Localization\\" + fileName;
            if (!File.Exists(fileNameWithPath)) return new byte[] { };
            FileStream fs = new FileStream(fileNameWithPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            if (fs == null) return new byte[] { };
            // Reads the whole file in one Read call into a buffer sized from the stream length.
            byte[] buffer = new byte[fs.Length];
            fs.Read(buffer, 0, buffer.Length);
            fs.Close();
            fs.Dispose();
            fs = null;
            return buffer;
        }
        #endregion

        #region Open, Save, SaveAs
        /// <summary>
        /// Asks the OpenReport handler for a report. With no handler, or a null report, the reply
        /// is an empty string.
        /// </summary>
        private void ServerOpenReport()
        {
            StiOpenReportEventArgs e = new StiOpenReportEventArgs();
            this.InvokeOpenReport(e);
            if (e.Report != null)
                this.ResponseData(Convert.ToBase64String(e.Report.SaveToByteArray()));
            else this.ResponseData(string.Empty);
        }

        private void ServerSaveReport(string postString)
        {
            // The post is decoded to text and then Base64-decoded into report bytes, the reverse
            // of the encoding used by GetReport and OpenReport. Malformed Base64 makes
            // Convert.FromBase64String throw before any handler runs.
            byte[] report = Convert.FromBase64String(StiEncodingHelper.DecodeString(postString));
            StiReport newReport = new StiReport();
            newReport.Load(report);
            StiSaveReportEventArgs e = new StiSaveReportEventArgs(newReport);
            this.InvokeSaveReport(e);
            // The reply is empty whether or not a handler is attached.
            this.ResponseData(string.Empty);
        }

        private void ServerSaveReportAs(string postString)
        {
            byte[] report = Convert.FromBase64String(StiEncodingHelper.DecodeString(postString));
            StiReport newReport = new StiReport();
            newReport.Load(report);
            StiSaveReportEventArgs e = new StiSaveReportEventArgs(newReport);
            this.InvokeSaveReportAs(e);
            this.ResponseData(string.Empty);
        }
        #endregion

        #region Database
        /// <summary>
        /// Builds a PriviVel from the posted description, asks it for its information and returns
        /// the helper's serialized result. A single space is sent when either step yields null.
        /// </summary>
        private void ServerBuildDatabase(string postString)
        {
            string str = " ";
            PriviVel database = StiDesignerDatabaseBuildHelper.BuildInputString(postString);
            if (database != null)
            {
                PriviVelInformation databaseInformation = database.GetDatabaseInformation();
                database = null;
                if (databaseInformation != null)
                    str = StiDesignerDatabaseBuildHelper.GetOutputResult(databaseInformation);
            }
            this.ResponseData(str);
        }

        /// <summary>
        /// Applies the posted connection string, names, alias and SQL command to the adapter's
        /// connection and data source, then asks the adapter for the columns. parameters is never
        /// assigned here, so the result is always built with null parameters. columns stays null
        /// when any step throws.
        /// </summary>
        private void ServerRetrieveColumns(string postString)
        {
            StiDataColumnsCollection columns = null;
            StiDataParametersCollection parameters = null;
            string str;
            try
            {
                SettingsRetrieveColumns settings = StiDesignerDatabaseBuildHelper.BuildInputRetrieveColumns(postString);
                settings.connection.ConnectionString = settings.ConnectionString;
                StiData data = new StiData(settings.Name, settings.connection);
                settings.dataSource.NameInSource = settings.NameInSource;
                settings.dataSource.Name = settings.Name;
                settings.dataSource.Alias = settings.Alias;
                settings.dataSource.SqlCommand = settings.SqlCommand;
                columns = settings.adapter.GetColumnsFromData(data, settings.dataSource);
            }
            catch
            {
                this.ResponseData(string.Empty);
            }
            finally
            {
                str = StiDesignerDatabaseBuildHelper.GetRetrieveColumnsOutputResult(columns, parameters);
            }
            this.ResponseData(str);
        }

        private void ServerTestConnection(string postString)
        {
            SettingsTestConnection settings = StiDesignerDatabaseBuildHelper.BuildTestConnectionInput(postString);
            // Replies with the encoded text "Type is not found" when the posted adapter type could
            // not be resolved, otherwise with the adapter's own TestConnection message.
            string str = StiEncodingHelper.EncodeString((settings.Adapter == null) ? "Type is not found" : settings.Adapter.TestConnection(settings.ConnectionString));
            this.ResponseData(str);
        }
        #endregion

        #region Script
        /// <summary>
        /// Loads the posted report XML, unpacks its script and returns the script text encoded.
        /// ServerSaveReportScript is the counterpart and packs instead.
        /// </summary>
        private void ServerOpenReportScript(string xml)
        {
            StiReport report = new StiReport();
            report.LoadFromString(StiEncodingHelper.DecodeString(xml));
            report.ScriptUnpack();
            string str = StiEncodingHelper.EncodeString(report.Script);
            this.ResponseData(str);
        }

        private void ServerSaveReportScript(string xml)
        {
            StiReport report = StiDesignerEncodingHelper.ParseXmlSaveReportScript(xml);
            report.ScriptPack();
            string str = StiEncodingHelper.EncodeString(report.Script);
            this.ResponseData(str);
        }
        #endregion

        #region Preview
        /// <summary>
        /// Stores posted export data under a new 16-character key and returns that key, so a
        /// following ExportReport request can fetch it. In Page mode the entry has a fixed
        /// three-minute sliding expiration and low priority, independent of ServerTimeout.
        /// </summary>
        private void ServerLoadingExportedReport(string xml)
        {
            string reportGuid = Guid.NewGuid().ToString().Replace("-", string.Empty).Substring(0, 16);
            if (this.CacheMode == StiCacheMode.Session)
                this.Page.Session.Add(reportGuid, xml);
            else
                this.Page.Cache.Add(reportGuid, xml, null,
                    System.Web.Caching.Cache.NoAbsoluteExpiration,
                    TimeSpan.FromMinutes(3),
                    System.Web.Caching.CacheItemPriority.Low, null);
            this.ResponseData(reportGuid);
        }

        /// <summary>
        /// Looks up the data stored by ServerLoadingExportedReport through the stimulsoft_guid
        /// query parameter and removes it at once, so each stored export can be fetched only once.
        /// A missing or expired key leaves xml null when it is handed to the export helper.
        /// </summary>
        private void ServerExportReport()
        {
            this.ReportGuid = this.Page.Request.QueryString.Get("stimulsoft_guid");
            string xml = null;
            if (this.CacheMode == StiCacheMode.Page)
            {
                xml = this.Page.Cache[this.ReportGuid] as string;
                this.Page.Cache.Remove(this.ReportGuid);
            }
            else
            {
                xml = this.Page.Session[this.ReportGuid] as string;
                this.Page.Session.Remove(this.ReportGuid);
            }
            StiExportHelper.StartExport(this.Page, this.report, xml);
        }

        private void ServerInteractionRenderReport(string xml)
        {
            // Refreshes PreviewDataSet through the event first, so the helper renders with the
            // data the page supplies for this request.
            this.InvokePreviewDataSet();
            this.ResponseData(StiViewerHelper.InteractionRenderReport(xml, this.PreviewDataSet));
        }

        /// <summary>
        /// Re-renders a report after the user selects lines in data bands. The decoded report is
        /// assigned to the backing field, so it is not written to cache or session.
        /// </summary>
        private void ServerInteractiveDataBandSelection(string xml)
        {
            StiViewerDatabandSelectedLineContainer container = StiViewerHelper.DecodeXmlDataBandSelection(xml);

            this.report = container.Report;

            this.InvokePreviewDataSet();
            if (this.PreviewDataSet != null) this.Report.RegData(this.PreviewDataSet);

            bool flag = false;            
            // The flag is on only around compile and render. It is reset afterwards even when they
            // fail, because the catch swallows the exception and execution continues.
            this.Report.IsInteractionRendering = true;
            try
            {
                this.Report.Compile();
                // Names and selected lines are paired by index: DataBandNames[i] receives
                // SelectedLines[i]. The selection goes onto the compiled report's bands when
                // compilation produced one, otherwise onto the report's own bands. Names that are
                // missing or are not data bands are skipped.
                if (this.report.CompiledReport != null)
                {
                    for (int index = 0; index < container.DataBandNames.Length; index++)
                    {
                        StiDataBand comp = this.report.CompiledReport.GetComponentByName(container.DataBandNames[index]) as StiDataBand;
                        if (comp != null) comp.SelectedLine = container.SelectedLines[index];
                    }
                }
                else
                {
                    for (int index = 0; index < container.DataBandNames.Length; index++)
                    {
                        StiDataBand comp = this.report.GetComponentByName(container.DataBandNames[index]) as StiDataBand;
                        if (comp != null) comp.SelectedLine = container.SelectedLines[index];
                    }
                }
                this.Report.Render(false);

                StiViewerHelper.RefreshInteractions(this.Report);
            }
            catch
            {
                flag = true;
            }
            this.Report.IsInteractionRendering = false;

            string outResult = null;
            // Either a caught exception or recorded compiler errors turns the reply into the error
            // list. Otherwise the helper's interaction check of the rendered report is sent.
            if ((flag) || ((this.report.CompilerResults != null) && (this.report.CompilerResults.Errors.Count > 0)))
                outResult = this.GetErrorListXml(this.Report);
            else
                outResult = StiViewerHelper.CheckReportOnInteractions(report);

            this.ResponseData(outResult);
        }

        /// <summary>
        /// Loads the posted report, compiles it unless it is already a rendered document, and
        /// renders it. The report is assigned through the Report setter, so it is also stored under
        /// ReportGuid.
        /// </summary>
        private void ServerPreviewReport(string postString)
        {
            this.LoadReportFromString(StiEncodingHelper.DecodeString(postString), true);
            if (!this.report.IsRendered)
            {
                // Compile exceptions are swallowed. Failures are detected afterwards through
                // CompilerResults, and compiler errors are sent back as the error list without
                // rendering.
                try
                {
                    this.Report.Compile();
                }
                catch
                {
                }
                if ((this.Report.CompilerResults != null) && (this.Report.CompilerResults.Errors.Count > 0))
                {
                    this.ResponseData(this.GetErrorListXml(this.Report));
                    return;
                }
            }
            // The handler receives CompiledReport, the object produced by Compile, rather than the
            // loaded template.
            this.InvokeProcessReportBeforeRender(this.Report.CompiledReport);
            // A render exception leaves the reply as an empty string, the same reply an empty
            // result would give.
            bool flag = false;
            try
            {
                this.Report.Render(false);
            }
            catch
            {
                flag = true;
            }
            string xml = string.Empty;
            if (!flag)
            {
                xml = StiViewerHelper.CheckReportOnInteractions(report);
            }
            this.ResponseData(xml);
        }

        /// <summary>
        /// Renders after the user has answered request-from-user prompts. The helper combines the
        /// posted values with the current preview data into a report, which replaces the backing
        /// field without caching.
        /// </summary>
        private void ServerRequestFromUserRenderReport(string xml)
        {
            this.InvokePreviewDataSet();
            this.report = StiViewerHelper.DecodeXmlRequestFromUser(xml, this.PreviewDataSet);
            string outResult = string.Empty;
            // Compiler errors recorded by the helper are returned as the error list, and nothing
            // is rendered.
            if ((report.CompilerResults != null) && (report.CompilerResults.Errors.Count > 0))
            {
                outResult = this.GetErrorListXml(report);
            }
            else
            {
                this.InvokeProcessReportBeforeRender(report.CompiledReport);
                bool flag = false;
                try
                {
                    // The compiled report, not the template, is rendered, with IsSLPreviewDialogs
                    // on only for the duration of Render.
                    report.CompiledReport.IsSLPreviewDialogs = true;
                    report.CompiledReport.Render(false);
                    report.CompiledReport.IsSLPreviewDialogs = false;
                }
                catch
                {
                    flag = true;
                }
                if (!flag)
                {
                    outResult = StiViewerHelper.CheckReportOnInteractions(report);
                }
            }
            this.ResponseData(outResult);
        }

        /// <summary>
        /// Returns the request-from-user variables as XML. The dictionary is connected only while
        /// FillItemsOfVariables fills the variables' items and the XML is built, and disconnected
        /// afterwards.
        /// </summary>
        private void ServerPrepareRequestFromUserVariables(string xml)
        {
            this.InvokePreviewDataSet();
            this.report = StiViewerHelper.DecodeXmlPrepareRequestFromUserVariables(xml, this.PreviewDataSet);
            string outResult = "";
            // Prefers the compiled report when the helper produced one; otherwise the template
            // itself is used.
            if (this.report.CompiledReport != null)
            {
                this.report.CompiledReport.Dictionary.Connect();
                StiVariableHelper.FillItemsOfVariables(this.report.CompiledReport);
                outResult = StiViewerHelper.GetPrepareRequestFromUserVariablesXml(this.report.CompiledReport);
                this.report.CompiledReport.Dictionary.Disconnect();
            }
            else
            {
                this.report.Dictionary.Connect();
                StiVariableHelper.FillItemsOfVariables(this.report);
                outResult = StiViewerHelper.GetPrepareRequestFromUserVariablesXml(this.report);
                this.report.Dictionary.Disconnect();
            }
            this.ResponseData(outResult);
        }

        /// <summary>
        /// Works like ServerPreviewReport but replies with the page count, the first page and the
        /// key for fetching the remaining pages.
        /// </summary>
        private void ServerPreviewReportOnePage(string postString)
        {
            this.LoadReportFromString(StiEncodingHelper.DecodeString(postString), true);
            if (!this.report.IsRendered)
            {
                try
                {
                    this.Report.Compile();
                }
                catch
                {
                }
                if ((this.Report.CompilerResults != null) && (this.Report.CompilerResults.Errors.Count > 0))
                {
                    this.ResponseData(this.GetErrorListXml(this.Report));
                    return;
                }
            }
            this.InvokeProcessReportBeforeRender(this.Report.CompiledReport);
            bool flag = false;
            try
            {
                this.Report.Render(false);
            }
            catch
            {
                flag = true;
            }

            string xml = string.Empty;
            if (!flag)
            {
                // With more than one page, the rendered StiReport object itself is stored under
                // ReportGuid, replacing the packed string the Report setter put there.
                // ServerLoadingOnePage then reads it back as an StiReport. A one-page report is
                // not stored, since its only page is already in the reply.
                if (this.Report.RenderedPages.Count > 1)
                {
                    if (this.CacheMode == StiCacheMode.Page)
                    {
                        // Cache.Add does not replace an existing entry with the same key, so the
                        // old one is removed first; the Session branch follows the same pattern.
                        this.Page.Cache.Remove(this.ReportGuid);
                        this.Page.Cache.Add(this.ReportGuid, this.Report, null,
                            System.Web.Caching.Cache.NoAbsoluteExpiration,
                            this.serverTimeout,
                            System.Web.Caching.CacheItemPriority.Low, null);
                    }
                    else
                    {
                        this.Page.Session.Remove(this.ReportGuid);
                        this.Page.Session.Add(this.ReportGuid, this.Report);
                    }
                }
                // Example: for a 5-page report, the report is stored and the reply carries the
                // count 5, page 0 and the key, so pages 1 to 4 can be fetched through
                // LoadingOnePage.
                xml = StiViewerHelper.GetResultPreviewReportOnePage(this.Report.RenderedPages.Count,
                    this.Report.RenderedPages[0], this.ReportGuid);
            }
            this.ResponseData(xml);
        }

        /// <summary>
        /// Returns one page of a report stored by ServerPreviewReportOnePage. The decoder returns
        /// the key and fills the page index and the removal flag.
        /// </summary>
        private void ServerLoadingOnePage(string postString)
        {
            // Starts far out of range, so that if the decoder does not set it, the bounds check
            // below fails and the reply is empty.
            int index = 9999999;
            bool removeSession = false;
            this.ReportGuid = StiViewerHelper.DecodeLoadingOnePage(postString, ref index, ref removeSession);

            StiReport report = null;
            if (this.CacheMode == StiCacheMode.Page)
            {
                report = this.Page.Cache[this.ReportGuid] as StiReport;
                // When the flag is set, the stored report is dropped after this read in either
                // mode, so later requests for the same key get an empty reply.
                if (removeSession) this.Page.Cache.Remove(this.ReportGuid);
            }
            else
            {
                report = this.Page.Session[this.ReportGuid] as StiReport;
                if (removeSession) this.Page.Session.Remove(this.ReportGuid);
            }

            string xml = string.Empty;
            // The reply is empty when the report has expired or been removed, or when the index is
            // negative or not below the page count; for example, index 3 of a 3-page report is
            // rejected.
            if (report != null && index >= 0 && report.RenderedPages.Count > index)
                xml = StiViewerHelper.GetResultLoadingOnePage(report.RenderedPages[index]);
            this.ResponseData(xml);
        }

        /// <summary>
        /// Builds a one-page document by putting the given page in the first slot of a new report's
        /// RenderedPages and saving that document to bytes.
        /// </summary>
        private byte[] GetMdc(StiPage page)
        {
            StiReport report = new StiReport();
            report.RenderedPages[0] = page;
            return report.SaveDocumentToByteArray();
        }
        #endregion

        #region GoogleDocs
        /// <summary>
        /// Logs in with the first two parsed values, lists the documents and logs out. Any
        /// exception's message becomes the error. If login raises nothing but IsLogged is false,
        /// both the list and the error stay null.
        /// </summary>
        private void ServerGGLDocsGetDocs(string xml)
        {
            string[] parameters = StiDesignerGoogleDocsHelper.GetDocs(xml);
            List<string> docsList = null;
            string error = null;
            var gdocs = new StiGoogleDocsProvider();
            try
            {
                gdocs.Login(parameters[0], parameters[1]);
                if (gdocs.IsLogged)
                {
                    docsList = gdocs.GetDocsForSilverlight();
                    gdocs.Logout();
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            this.ResponseData(StiDesignerGoogleDocsHelper.GetDocsResult(error, docsList));
        }

        /// <summary>
        /// Creates a collection with the posted title. It is placed inside the folder given by
        /// ContentURL when one is posted; otherwise folder stays null.
        /// </summary>
        private void ServerGGLDocsCreateCollection(string xml)
        {
            StiDesignerGoogleDocsHelper.StiGoogleDocsCreateCollectionHelper helper = StiDesignerGoogleDocsHelper.CreateCollection(xml);
            var gdocs = new StiGoogleDocsProvider();
            StiDocumentEntry result = null;
            string error = null;
            try
            {
                gdocs.Login(helper.Login, helper.Password);
                if (gdocs.IsLogged)
                {
                    StiDocumentEntry folder = null;
                    if (!string.IsNullOrEmpty(helper.ContentURL))
                    {
                        folder = new StiDocumentEntry();
                        folder.ContentURL = helper.ContentURL;
                    }
                    result = gdocs.Create(folder, helper.title, true);
                    gdocs.Logout();
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            this.ResponseData(StiDesignerGoogleDocsHelper.CreateCollectionResult(error, result));
        }

        /// <summary>
        /// Deletes the posted document using the same login, act, logout sequence. Only an
        /// exception message is reported back.
        /// </summary>
        private void ServerGGLDocsDelete(string xml)
        {
            StiDesignerGoogleDocsHelper.StiGoogleDocsDeleteHelper helper = StiDesignerGoogleDocsHelper.Delete(xml);
            var gdocs = new StiGoogleDocsProvider();
            string error = null;
            try
            {
                gdocs.Login(helper.Login, helper.Password);
                if (gdocs.IsLogged)
                {
                    gdocs.Delete(helper.doc);
                    gdocs.Logout();
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            this.ResponseData(StiDesignerGoogleDocsHelper.DeleteResult(error));
        }

        /// <summary>
        /// Gets the content URL for the posted document. The reply carries that URL, or the
        /// exception message when a call failed.
        /// </summary>
        private void ServerGGLDocsDownload(string xml)
        {
            StiDesignerGoogleDocsHelper.StiGoogleDocsDeleteHelper helper = StiDesignerGoogleDocsHelper.Download(xml);
            var gdocs = new StiGoogleDocsProvider();
            string error = null;
            string contetntURL = null;
            try
            {
                gdocs.Login(helper.Login, helper.Password);
                if (gdocs.IsLogged)
                {
                    contetntURL = gdocs.Download(helper.doc);
                    gdocs.Logout();
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            this.ResponseData(StiDesignerGoogleDocsHelper.DownloadResult(error, contetntURL));
        }

        /// <summary>
        /// Uploads the posted content under the given title into the given collection. The reply is
        /// built with DeleteResult, so it carries only the error message.
        /// </summary>
        private void ServerGGLDocsUpload(string xml)
        {
            StiDesignerGoogleDocsHelper.StiGoogleDocsUploadHelper helper = StiDesignerGoogleDocsHelper.Upload(xml);
            var gdocs = new StiGoogleDocsProvider();
            string error = null;
            try
            {
                gdocs.Login(helper.Login, helper.Password);
                if (gdocs.IsLogged)
                {
                    gdocs.Upload(helper.document, helper.collection, helper.content, helper.title);
                    gdocs.Logout();
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            this.ResponseData(StiDesignerGoogleDocsHelper.DeleteResult(error));
        }
        #endregion        

        /// <summary>
        /// Routes callbacks. A request whose query string carries stimulsoft_designersl or
        /// stimulsoft_viewersl is a callback, and the matching handler writes the whole response.
        /// Viewer commands are only examined when the designer parameter is absent. Nothing is done
        /// at design time or without a page.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (!this.DesignMode && this.Page != null)
            {
                string command = this.Page.Request.QueryString.Get("stimulsoft_designersl");
                if (command != null)
                {
                    // The body is read in full and decoded with the request's own content
                    // encoding, even for commands that ignore it.
                    byte[] buffer = this.Page.Request.BinaryRead(this.Page.Request.ContentLength);
                    string postString = this.Page.Request.ContentEncoding.GetString(buffer);

                    switch (command)
                    {
                        case "LoadConfiguration":
                            this.ServerLoadConfiguration();
                            break;

                        case "LoadLanguage":
                            this.ServerLoadLanguage(postString);
                            break;

                        case "PreviewReport":
                            this.ServerPreviewReport(postString);
                            break;

                        case "PreviewReportOnePage":
                            this.ServerPreviewReportOnePage(postString);
                            break;

                        case "GetReport":
                            this.ServerGetReport(postString);
                            break;

                        case "OpenReport":
                            this.ServerOpenReport();
                            break;

                        case "SaveReport":
                            this.ServerSaveReport(postString);
                            break;

                        case "SaveReportAs":
                            this.ServerSaveReportAs(postString);
                            break;

                        case "BuildDatabase":
                            this.ServerBuildDatabase(postString);
                            break;

                        case "RetrieveColumns":
                            this.ServerRetrieveColumns(postString);
                            break;

                        case "TestConnection":
                            this.ServerTestConnection(postString);
                            break;

                        case "GGLDocsGetDocs":
                            this.ServerGGLDocsGetDocs(postString);
                            break;

                        case "GGLDocsCreateCollection":
                            this.ServerGGLDocsCreateCollection(postString);
                            break;

                        case "GGLDocsDelete":
                            this.ServerGGLDocsDelete(postString);
                            break;

                        case "GGLDocsDownload":
                            this.ServerGGLDocsDownload(postString);
                            break;

                        case "GGLDocsUpload":
                            this.ServerGGLDocsUpload(postString);
                            break;

                        case "OpenReportScript":
                            this.ServerOpenReportScript(postString);
                            break;

                        case "SaveReportScript":
                            this.ServerSaveReportScript(postString);
                            break;

                        // Any other non-empty value is taken as the name of a resource embedded
                        // under Source and served as a file. This is how the DesignerSL.xap URL
                        // built in RenderContents is answered.
                        default:
                            if (!string.IsNullOrEmpty(command))
                            {
                                string contentType = "text/html";
                                // Checked in order, so a name containing both .js and .xap gets
                                // the Silverlight type. IndexOf > 0 also means an extension at the
                                // very start is not matched. Example: "DesignerSL.xap" gets
                                // application/x-silverlight-app, while a name with neither
                                // extension stays text/html.
                                if (command.IndexOf(".js") > 0) contentType = "application/x-javascript";
                                if (command.IndexOf(".xap") > 0) contentType = "application/x-silverlight-app";
                                this.ResponseBuffer(GetFile(command), contentType, 0);
                            }
                            break;
                    }
                }
                else
                {
                    command = this.Page.Request.QueryString.Get("stimulsoft_viewersl");
                    if (command != null)
                    {
                        byte[] buffer = this.Page.Request.BinaryRead(this.Page.Request.ContentLength);
                        string postString = this.Page.Request.ContentEncoding.GetString(buffer);

                        // Unknown viewer commands match no case, so no handler runs for them.
                        switch (command)
                        {
                            case "LoadingExportedReport":
                                this.ServerLoadingExportedReport(postString);
                                break;

                            case "ExportReport":
                                this.ServerExportReport();
                                break;

                            case "LoadingOnePage":
                                this.ServerLoadingOnePage(postString);
                                break;

                            case "InteractionRenderReport":
                                this.ServerInteractionRenderReport(postString);
                                break;

                            case "RequestFromUserRenderReport":
                                this.ServerRequestFromUserRenderReport(postString);
                                break;

                            case "PrepareRequestFromUserVariables":
                                this.ServerPrepareRequestFromUserVariables(postString);
                                break;

                            case "InteractiveDataBandSelection":
                                this.ServerInteractiveDataBandSelection(postString);
                                break;
                        }
                    }
                }
            }
            base.OnInit(e);
        }

        /// <summary>
        /// At design time it draws a placeholder table. At run time it writes the Silverlight
        /// object tag that loads the designer and tells it where to send callbacks.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter output)
        {
            StringBuilder buffer = new StringBuilder();
            if (this.DesignMode)
            {
                buffer.Append("<table width='100%' height='100%'>");
                buffer.Append("<td style='border: 2px solid SteelBlue; font-family: Arial; font-size: 18px; text-align: center; vertical-align: middle'>");
                buffer.Append("Stimulsoft Reports Designer.Silverlight");
                buffer.Append("</td>");
                buffer.Append("</table>");
                output.Write(buffer);
                return;
            }

            string url = this.Page.Request.Url.AbsoluteUri;
            // The parameter is added with an empty value so that appending DesignerSL.xap below
            // completes it; for example, page.aspx becomes
            // page.aspx?stimulsoft_designersl=DesignerSL.xap, which OnInit's default case serves
            // from the assembly resources.
            url = InsertParameter(url, string.Empty);

            buffer.Append("<div id=\"silverlightControlHost\" style=\"width: 100%; height: 100%;\">");
            buffer.Append("<object data=\"data:application/x-silverlight-2,\" type=\"application/x-silverlight-2\" width=\"100%\" height=\"100%\">");
            // A DesignerSource URL, when set, is used as given instead of the embedded package.
            if (!string.IsNullOrEmpty(this.DesignerSource))
                buffer.AppendFormat("<param name=\"source\" value=\"{0}\"/>", this.DesignerSource);
            else 
                buffer.Append("<param name=\"source\" value=\"" + url + "DesignerSL.xap\"/>");
            if (!string.IsNullOrEmpty(this.DesignerSplashScreenSource))
                buffer.AppendFormat("<param name=\"splashscreensource\" value=\"{0}\"/>", this.DesignerSplashScreenSource);
            if (!string.IsNullOrEmpty(this.DesignerSplashScreenProgressChangedMethodName))
                buffer.AppendFormat("<param name=\"onsourcedownloadprogresschanged\" value=\"{0}\"/>", this.DesignerSplashScreenProgressChangedMethodName);

            // The branches differ only in initParams: Theme is added when a non-default theme is
            // chosen. webUri is the page URL with the designer parameter. ReportGuid is read here,
            // which creates the key if none exists yet.
            if (this.ThemeName == StiSilverlightThemes.DefaultTheme)
            {
                buffer.Append("<param name=\"onError\" value=\"onSilverlightError\" />");
                buffer.Append("<param name=\"background\" value=\"white\" />");
                buffer.Append("<param name=\"minRuntimeVersion\" value=\"4.0.0.0\" />");
                buffer.Append("<param name=\"autoUpgrade\" value=\"true\" />");
                buffer.AppendFormat("<param name=\"initParams\" value=\"webUri={0}, ReportGuid={1}\" />", url, this.ReportGuid);
            }
            else
            {
                buffer.Append("<param name=\"onError\" value=\"onSilverlightError\" />");
                buffer.Append("<param name=\"background\" value=\"white\" />");
                buffer.Append("<param name=\"minRuntimeVersion\" value=\"4.0.0.0\" />");
                buffer.Append("<param name=\"autoUpgrade\" value=\"true\" />");
                buffer.AppendFormat("<param name=\"initParams\" value=\"webUri={0}, ReportGuid={1}, Theme={2}\" />", url, this.ReportGuid, this.themeName.ToString());
            }
            buffer.Append("<a href=\"http://go2.microsoft.com/fwlink/?LinkID=114576&amp;v=4.0\">");
            buffer.Append("<img src=\"http://go2.microsoft.com/fwlink/?LinkID=108181\" alt=\"Get Microsoft Silverlight\" style=\"border-width:0;\" />");
            buffer.Append("</a>");
            buffer.Append("</div>");

            output.Write(buffer.ToString());
        }

        /// <summary>
        /// Reads an embedded resource named by the namespace prefix plus the requested file name
        /// and returns its bytes, read in one call. For example, DesignerSL.xap becomes
        /// Stimulsoft.Report.WebDesignSL.Source.DesignerSL.xap.
        /// </summary>
        private byte[] GetFile(string fileName)
        {
            Assembly a = typeof(DorlaRelDesignerSL).Assembly;
            Stream stream = a.GetManifestResourceStream("Stimulsoft.Report.WebDesignSL.Source." + fileName);
            byte[] buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            stream.Close();
            return buffer;
        }

        /// <summary>
        /// Replaces the current report through the Report property. When regData is true, it raises
        /// the preview DataSet event and registers any DataSet the event yields.
        /// </summary>
        private void LoadReportFromByteArray(byte[] buffer, bool regData)
        {
            this.Report = new StiReport();
            this.Report.Load(buffer);
            if (regData)
            {
                this.InvokePreviewDataSet();
                if (this.PreviewDataSet != null) this.Report.RegData(this.PreviewDataSet);
            }
        }

        /// <summary>
        /// String counterpart of LoadReportFromByteArray; both preview handlers call it with
        /// regData true.
        /// </summary>
        private void LoadReportFromString(string reportStr, bool regData)
        {
            this.Report = new StiReport();
            this.Report.LoadFromString(reportStr);
            if (regData)
            {
                this.InvokePreviewDataSet();
                if (this.PreviewDataSet != null) this.Report.RegData(this.PreviewDataSet);
            }
        }

        /// <summary>
        /// Serializes compiler errors as XmlResult/ErrorList with one Error element per error text,
        /// and returns the document encoded by StiEncodingHelper.
        /// </summary>
        private string GetErrorListXml(StiReport report)
        {
            StringWriter strWriter = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(strWriter);
            xmlWriter.WriteStartElement("XmlResult");

            xmlWriter.WriteStartElement("ErrorList");
            foreach (CompilerError error in this.Report.CompilerResults.Errors)
            {
                xmlWriter.WriteStartElement("Error");
                xmlWriter.WriteValue(error.ErrorText);
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();

            // The text is taken after the root element is closed, so the serialized document is
            // complete before the writers are closed.
            string returnStr = StiEncodingHelper.EncodeString(strWriter.ToString());
            xmlWriter.Close();
            strWriter.Close();
            strWriter.Dispose();
            xmlWriter = null;
            strWriter = null;
            return returnStr;
        }

        private void ResponseData(string data)
        {
            // Text replies are sent as UTF-8 with content type text and no caching; most handlers
            // reply through here.
            var buffer = System.Text.Encoding.UTF8.GetBytes(data);
            this.ResponseBuffer(buffer, "text", 0);
        }

        /// <summary>
        /// Discards anything already buffered for the response, headers included, writes the given
        /// bytes and ends the response. Every call in this class passes a cacheTimeout of 0, so
        /// replies are marked no-cache. A positive value makes them public for ten minutes whatever
        /// its size.
        /// </summary>
        private void ResponseBuffer(byte[] buffer, string contentType, int cacheTimeout)
        {
            this.Page.Response.Buffer = true;
            this.Page.Response.ClearContent();
            this.Page.Response.ClearHeaders();
            if (cacheTimeout > 0)
            {
                this.Page.Response.Cache.SetExpires(DateTime.Now.AddMinutes(10));
                this.Page.Response.Cache.SetCacheability(HttpCacheability.Public);
            }
            else
                this.Page.Response.Cache.SetCacheability(HttpCacheability.NoCache);

            this.Page.Response.ContentEncoding = System.Text.Encoding.UTF8;
            // Content-Length is the byte count of the buffer, which for UTF-8 text can exceed the
            // character count.
            this.Page.Response.AddHeader("content-length", buffer.Length.ToString());
            this.Page.Response.ContentType = contentType;
            this.Page.Response.BinaryWrite(buffer);
            // Exceptions raised by Flush or End are caught here, so they do not pass back into the
            // handler.
            try
            {
                this.Page.Response.Flush();
                this.Page.Response.End();
            }
            catch { }
        }

        /// <summary>
        /// Returns url with the stimulsoft_designersl parameter set to value at the end. Examples:
        /// page.aspx gives page.aspx?stimulsoft_designersl=, and page.aspx?a=1 gives
        /// page.aspx?a=1&amp;stimulsoft_designersl=.
        /// </summary>
        private string InsertParameter(string url, string value)
        {
            if (url.IndexOf('?') < 0)
            {
                return string.Format("{0}?stimulsoft_designersl={1}", url, value);
            }
            else 
            {
                if (url.IndexOf("stimulsoft_designersl") < 0)
                {
                    return string.Format("{0}&stimulsoft_designersl={1}", url, value);
                }
                else 
                {
                    // When the name is already present, every pair whose text does not contain it
                    // is copied with a trailing ampersand, and the parameter is then appended
                    // after a further ampersand. Matching is by substring, so any pair containing
                    // the name is dropped.
                    string urlNotParam = url.Substring(0, url.IndexOf('?') + 1);
                    string param = url.Substring(url.IndexOf('?') + 1);
                    string[] parameters = param.Split('&');
                    foreach (var item in parameters)
                    {
                        if (item.IndexOf("stimulsoft_designersl") < 0)
                        {
                            urlNotParam = string.Format("{0}{1}&", urlNotParam, item);
                        }
                    }

                    return string.Format("{0}&stimulsoft_designersl={1}", urlNotParam, value);
                }
            }
        }

        /// <summary>
        /// Inserts "(sessionId)" as a path segment before the last segment of url; for example,
        /// app/page.aspx with abc becomes app/(abc)/page.aspx. Every segment except the last is
        /// followed by a slash.
        /// </summary>
        private string InsertSessionId(string url, string sessionId)
        {
            string[] items = url.Split('/');
            string retVal = string.Empty;
            int index = 0;
            foreach (var item in items)
            {
                index++;
                if (index < items.Length)
                    retVal = string.Format("{0}{1}/", retVal, item);
                else 
                    retVal = string.Format("{0}({1})/{2}", retVal, sessionId, item);
            }
            return retVal;
        }
        #endregion

        #region Properties
        /// <summary>
        /// On first read in a request, it creates a report and fills it from the packed string
        /// stored under ReportGuid, if there is one, so it never returns null. Setting it stores
        /// the packed report under ReportGuid, replacing any previous entry.
        /// </summary>
        [Browsable(false)]
        /// <summary>
        /// Gets or sets the instance of current report.
        /// </summary>
        public StiReport Report
        {
            get
            {
                if (this.report == null)
                {
                    this.report = new StiReport();
                    string packedReport = null;
                    if (this.CacheMode == StiCacheMode.Page)
                    {
                        // Only a string entry is loaded here; an entry holding a rendered
                        // StiReport object, as stored by the one-page preview, leaves the new
                        // report empty.
                        packedReport = this.Page.Cache[this.ReportGuid] as string;
                    }
                    else
                    {
                        packedReport = this.Page.Session[this.ReportGuid] as string;
                    }
                    if (packedReport != null) this.report.LoadPackedReportFromString(packedReport);
                }
                return this.report;
            }
            set
            {
                this.report = value;
                // Nothing is stored at design time or for null, so assigning null only clears the
                // field.
                if (!this.DesignMode && this.report != null)
                {
                    string packedReport = this.report.SavePackedReportToString();
                    if (this.CacheMode == StiCacheMode.Page)
                    {
                        this.Page.Cache.Remove(this.ReportGuid);
                        this.Page.Cache.Add(this.ReportGuid, packedReport, null,
                            System.Web.Caching.Cache.NoAbsoluteExpiration,
                            this.serverTimeout,
                            System.Web.Caching.CacheItemPriority.Low, null);
                    }
                    else
                    {
                        this.Page.Session.Remove(this.ReportGuid);
                        this.Page.Session.Add(this.ReportGuid, packedReport);
                    }
                }
            }
        }

        [Category("Settings")]
        /// <summary>
        /// Gets or sets a timespan which should elapse since the last access to session-object for an automatic removal of this object.
        /// </summary>
        public TimeSpan ServerTimeout
        {
            // Applies only to Page.Cache entries written through the Report setter and the
            // one-page preview; Session entries follow session state's own timeout.
            get
            {
                return this.serverTimeout;
            }
            set
            {
                this.serverTimeout = value;
            }
        }

        /// <summary>
        /// Sent to the client in MainMenu as ExitUrl only when it is not empty.
        /// </summary>
        private string exitUrl = string.Empty;
        [Category("Settings")]
        /// <summary>
        /// Gets or sets url for closing report.
        /// </summary>
        public string ExitUrl
        {
            get
            {
                return this.exitUrl;
            }
            set
            {
                this.exitUrl = value;
            }
        }

        /// <summary>
        /// Sent unchanged as the Localization element of the configuration; the default is "en".
        /// </summary>
        private string localization = "en";
        [Category("Settings")]
        /// <summary>
        /// Gets or sets localization name of viewer.
        /// </summary>
        public string Localization
        {
            get
            {
                return this.localization;
            }
            set
            {
                this.localization = value;
            }
        }
        #endregion
    }
}
