/*
 * Hosts a Flash report viewer inside an ASP.NET page and answers the viewer's own HTTP callbacks,
 * which arrive at the same page. An ordinary page request gets header scripts from OnPreRender and
 * a placeholder div from RenderContents. View instead writes a complete HTML page built from an
 * embedded template. A request carrying the stimulsoft_viewerfx query value is decoded in OnInit
 * (base64, then optional decryption, then optional gzip), dispatched on that value, and answered
 * through ResponseData and ResponseBuffer, which end the response. Between requests the report is
 * held in Page.Cache or Session under ReportGuid; the Report setter writes it there and the getter
 * reads it back lazily, while host code joins in through the GetReport, GetDataSet, ReportExport,
 * ReportDesign, Exit and PreInit events.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using System.Data;
using System.Security.Cryptography;
using Stimulsoft.Report;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Web;
using Stimulsoft.Base;

namespace Stimulsoft.Report.WebFx
{
	/// <summary>
	/// Per request, OnInit raises PreInit and may answer an image or callback request and end the
	/// response on the spot. Otherwise OnPreRender registers the viewer scripts and RenderContents
	/// writes the placeholder markup. Members that touch Page, Request or HttpContext need a live
	/// page, which is why the design-time paths are guarded by DesignMode checks.
	/// </summary>
	[ToolboxBitmap(typeof(DorlaRelViewerFx), "Toolbox.WebViewerFx.bmp")]
	public class DorlaRelViewerFx : WebControl
	{
		#region Events
        /// <summary>
        /// Raised first in OnInit, before the request is examined, so a handler that changes
        /// DataEncryption, DataCompression, CacheMode or similar settings on Viewer affects how the
        /// current callback is decoded and where the report is looked up.
        /// </summary>
        public class StiPreInitEventArgs : EventArgs
        {
            private DorlaRelViewerFx viewer;
            public DorlaRelViewerFx Viewer
            {
                get
                {
                    return viewer;
                }
            }

            public StiPreInitEventArgs(DorlaRelViewerFx viewer)
            {
                this.viewer = viewer;
            }
        }

		/// <summary>
		/// Handed to GetReport handlers with the report the control currently knows, possibly just
		/// loaded from the cache; Report is writable, and OnGetReport copies whatever the handler
		/// leaves there back into the control.
		/// </summary>
		public class StiGetReportEventArgs : EventArgs
		{
			private StiReport report;
			public StiReport Report
			{
				get
				{
					return report;
				}
				set
				{
					report = value;
				}
			}

			public StiGetReportEventArgs(StiReport report)
			{
				this.report = report;
			}
		}

		/// <summary>
		/// Carries the report whose data is wanted; a handler fills DataSet and OnGetDataSet
		/// registers it when it is not null.
		/// </summary>
		public class StiGetDataSetEventArgs : EventArgs
		{
			private DataSet dataSet;
			public DataSet DataSet
			{
				get
				{
					return dataSet;
				}
				set
				{
					dataSet = value;
				}
			}

			private StiReport report;
			public StiReport Report
			{
				get
				{
					return report;
				}
			}

			public StiGetDataSetEventArgs(StiReport report)
			{
				this.report = report;
			}
		}

		/// <summary>
		/// Carries no data; the Exit event only signals that the client sent the ExitViewer
		/// command.
		/// </summary>
		public class StiExitEventArgs : EventArgs
		{
			public StiExitEventArgs()
			{
			}
		}

		/// <summary>
		/// Read-only bundle passed to ReportExport before the export or email runs: the report
		/// rebuilt from the posted XML, the settings parsed for the chosen format, the email
		/// settings, and whether the request contained a Print element.
		/// </summary>
		public class StiExportReportEventArgs : EventArgs
		{
			private StiReport report;
			public StiReport Report
			{
				get
				{
					return report;
				}
			}


            private Stimulsoft.Report.Export.StiExportSettings settings;
            public Stimulsoft.Report.Export.StiExportSettings Settings
			{
				get
				{
					return settings;
				}
			}

			private StiEmailSettings emailSettings;
			public StiEmailSettings EmailSettings
			{
				get
				{
					return emailSettings;
				}
			}

			private bool isPrinting;
			public bool IsPrinting
			{
				get
				{
					return isPrinting;
				}
			}

			public StiExportReportEventArgs(StiReport report, Stimulsoft.Report.Export.StiExportSettings settings, StiEmailSettings emailSettings, bool isPrinting)
			{
				this.report = report;
				this.settings = settings;
				this.emailSettings = emailSettings;
				this.isPrinting = isPrinting;
			}
		}

		/// <summary>
		/// Carries the report loaded for the DesignReport callback, found through the
		/// stimulsoft_reportguid query value.
		/// </summary>
		public class StiReportDesignEventArgs : EventArgs
		{
			private StiReport report;
			public StiReport Report
			{
				get
				{
					return report;
				}
			}

			public StiReportDesignEventArgs(StiReport report)
			{
				this.report = report;
			}
		}

        /// <summary>
        /// One delegate per public event; each event is raised with this control as sender.
        /// </summary>
        public delegate void StiPreInitEventHandler(object sender, StiPreInitEventArgs e);
		public delegate void StiGetReportEventHandler(object sender, StiGetReportEventArgs e);
		public delegate void StiGetDataSetEventHandler(object sender, StiGetDataSetEventArgs e);
		public delegate void StiExitEventHandler(object sender, StiExitEventArgs e);
		public delegate void StiExportReportEventHandler(object sender, StiExportReportEventArgs e);
		public delegate void StiReportDesignEventHandler(object sender, StiReportDesignEventArgs e);

        /// <summary>
        /// Export visibility flags, all true by default; PrepareConfig sends each one to the client
        /// in the Viewer/Exports section of the configuration XML as True or False text.
        /// </summary>
        private bool showExportDialog = true;
        private bool showExportToDocument = true;		
		private bool showExportToPdf = true;
		private bool showExportToXps = true;
		private bool showExportToPpt = true;
        private bool showExportToHtml = true;
		private bool showExportToMht = true;
		private bool showExportToText = true;
		private bool showExportToRtf = true;        
		private bool showExportToWord2007 = true;
		private bool showExportToOpenDocumentWriter = true;
		private bool showExportToExcel = true;
        private bool showExportToExcelXml = true;
		private bool showExportToExcel2007 = true;
		private bool showExportToOpenDocumentCalc = true;		
		private bool showExportToCsv = true;
		private bool showExportToDbf = true;
		private bool showExportToXml = true;
		private bool showExportToDif = true;
		private bool showExportToSylk = true;
        private bool showExportToBmp = true;
        private bool showExportToGif = true;        
		private bool showExportToJpeg = true;
        private bool showExportToPcx = true;
		private bool showExportToPng = true;
		private bool showExportToTiff = true;
		private bool showExportToMetafile = true;        
		private bool showExportToSvg = true;
		private bool showExportToSvgz = true;        

		#endregion

        #region Enums
        /// <summary>
        /// Chooses the store for reports and images between requests: Page uses Page.Cache with
        /// ServerTimeout as sliding expiration and CacheItemPriority, Session uses the user's
        /// session state with no expiry set by this control.
        /// </summary>
        public enum StiCacheMode
        {
            Page = 0,
            Session = 1
        }

        /// <summary>
        /// Used only by the obsolete ImageQuality property.
        /// </summary>
        public enum StiImageQuality
        {
            Low = 0,
            Normal = 1,
            High = 2
        }

        /// <summary>
        /// PrepareConfig sends the chosen name as the Theme element of the configuration.
        /// </summary>
        public enum StiTheme
        {
            Blue = 0,
            Silver = 1,
            Black = 2
        }

        /// <summary>
        /// The chosen name is written into the Flash embed parameters as the wmode value by View
        /// and RegisterClientScripts.
        /// </summary>
        public enum StiWMode
        {
            Window = 0,
            Opaque = 1,
            Transparent = 2
        }
        #endregion

		#region Fields
        /// <summary>
        /// Backing field for Report. LoadReportFile and ExportReport assign it directly, which
        /// skips the caching done by the Report setter, and ResponseBuffer disposes whatever it
        /// holds before writing any reply.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Query-string name that marks a callback; its value names the command or the embedded
        /// resource to return, for example ?stimulsoft_viewerfx=LoadConfiguration.
        /// </summary>
        private string appKey = "stimulsoft_viewerfx";
        /// <summary>
        /// Computed once per control instance by the AppUrl and AppCacheUrl properties and reused
        /// afterwards; null means not yet computed.
        /// </summary>
        private string appUrl = null;
        private string appCacheUrl = null;
        /// <summary>
        /// When true, callback bodies other than InitializeProvider are decrypted through StiCrypt,
        /// and ResponseData encrypts replies after compressing them.
        /// </summary>
        private bool dataEncryption = false;

        /// <summary>
        /// When true, callback bodies are gzip-unpacked after any decryption and replies are packed
        /// before any encryption; InitializeProvider is unpacked and packed regardless of this
        /// flag.
        /// </summary>
        private bool dataCompression = true;
		[DefaultValue(true)]
        [Category("Settings")]
        public bool DataCompression
        {
            get
            {
                return dataCompression;
            }
            set
            {
                dataCompression = value;
            }
        }

        /// <summary>
        /// Folder of language XML files; the setter turns a relative value into an absolute path
        /// with a trailing backslash, and GetLocalizationFilePath confines every lookup to it.
        /// </summary>
        private string localizationDirectory = string.Empty;
        [Category("Settings")]
        public string LocalizationDirectory
        {
            get
            {
                // Outside the designer an empty value falls back to a Localization subfolder of
                // the path Server.MapPath gives for the empty string, and that default is stored
                // so it is computed only once.
                if (!DesignMode && string.IsNullOrEmpty(localizationDirectory))
                {
                    string webAppPath = HttpContext.Current.Server.MapPath(string.Empty);
                    localizationDirectory = webAppPath + "\\Localization\\";
                }

                return localizationDirectory;
            }
            set
            {
                // In the designer there is no HttpContext to map paths with, so the raw value is
                // kept untouched.
                if (DesignMode)
                {
                    localizationDirectory = value;
                    return;
                }

                if (string.IsNullOrEmpty(value))
                {
                    localizationDirectory = string.Empty;
                    return;
                }

                // A colon after the first character marks a rooted path such as C:\Site\Loc\,
                // which is stored exactly as given; anything else is treated as relative to the
                // mapped application path.
                if (value.IndexOf(":") > 0)
                {
                    localizationDirectory = value;
                }
                else
                {
                    string webAppPath = HttpContext.Current.Server.MapPath(string.Empty);
                    // Example: Localization/de becomes Localization\de, then gains a leading and a
                    // trailing backslash to give \Localization\de\, which is appended to the
                    // mapped path.
                    value = value.Replace("/", "\\").Replace("\\\\", "\\");
                    if (!value.StartsWith("\\")) value = "\\" + value;
                    if (!value.EndsWith("\\")) value = value + "\\";

                    localizationDirectory = webAppPath + value;
                }
            }
        }

        /// <summary>
        /// Language name passed unchanged to the client in the Localizations section of the
        /// configuration XML.
        /// </summary>
        private string localization = string.Empty;
        [Category("Settings")]
        public string Localization
        {
            get
            {
                return localization;
            }
            set
            {
                localization = value;
            }
        }

		private StiCacheMode cacheMode = StiCacheMode.Page;
        [Category("Settings")]
        [DefaultValue(StiCacheMode.Page)]
		public StiCacheMode CacheMode
		{
			get
			{
				return cacheMode;
			}
			set
			{
				cacheMode = value;
			}
		}

	    /// <summary>
	    /// Optional location for the viewer's Flash file: either an http or https URL, or a folder
	    /// relative to the application root that AppCacheUrl fills with the embedded file.
	    /// </summary>
	    private string appCacheDirectory = "";
        [Category("Settings")]
		[DefaultValue("")]
		public string AppCacheDirectory
		{
			get
			{
				return appCacheDirectory;
			}
			set
			{
			    if (DesignMode)
			    {
                    appCacheDirectory = value;
			    }
			    else
			    {
                    // Outside the designer, backslashes become slashes and leading and trailing
                    // slashes are trimmed, so \cache\fx\ becomes cache/fx and AppCacheUrl can add
                    // exactly one separator on each side.
                    appCacheDirectory = value.Replace("\\", "/");
                    while (appCacheDirectory.StartsWith("/")) appCacheDirectory = appCacheDirectory.Substring(1);
                    while (appCacheDirectory.EndsWith("/")) appCacheDirectory = appCacheDirectory.Substring(0, appCacheDirectory.Length - 1);
			    }
			}
		}

		/// <summary>
		/// Sliding expiration for Page.Cache entries, ten minutes by default; an entry expires
		/// after that much idle time, or earlier if the cache evicts it under its priority.
		/// </summary>
		private TimeSpan serverTimeout = new TimeSpan(0, 10, 0);
        [Category("Settings")]
        public TimeSpan ServerTimeout
        {
            get
            {
                return serverTimeout;
            }
            set
            {
                serverTimeout = value;
            }
        }

        /// <summary>
        /// Turned into #RRGGBB by GetHtmlColor for both the page template and the embed script; the
        /// alpha channel is dropped.
        /// </summary>
        private Color background = Color.White;
        [Category("Settings")]
        public Color Background
        {
            get
            {
                return background;
            }
            set
            {
                background = value;
            }
        }

        /// <summary>
        /// Sent to the client in the Viewer section of the configuration, next to the ExitOnServer
        /// flag.
        /// </summary>
        private string exitUrl = String.Empty;		
        [Category("Settings")]
        public string ExitUrl
        {
            get
            {
                return exitUrl;
            }
            set
            {
                exitUrl = value;
            }
        }

        /// <summary>
        /// Sent to the client as the Viewer Title element of the configuration.
        /// </summary>
        private string browserTitle = String.Empty;		
        [Category("Settings")]
        public string BrowserTitle
        {
            get
            {
                return browserTitle;
            }
            set
            {
                browserTitle = value;
            }
        }

        private StiWMode wmode = StiWMode.Window;
        [Category("Settings")]
        [DefaultValue(StiWMode.Window)]
        public StiWMode WMode
        {
            get
            {
                return wmode;
            }
            set
            {
                wmode = value;
            }
        }

	    private StiTheme themeName = StiTheme.Blue;
        [Category("Settings")]
        public StiTheme ThemeName
        {
            get
            {
				return themeName;
            }
            set
            {
                themeName = value;
            }
        }

		/// <summary>
		/// Key of the cached report. The Report getter tests this field directly, so reading Report
		/// never creates a key; only the ReportGuid getter generates one.
		/// </summary>
		private string reportGuid;
        /// <summary>
        /// Priority passed with every Page.Cache entry that Report writes; Session mode does not
        /// use it.
        /// </summary>
        private CacheItemPriority cacheItemPriority = CacheItemPriority.Low;
        [Category("Settings")]
        public CacheItemPriority CacheItemPriority
        {
            get
            {
                return cacheItemPriority;
            }
            set
            {
                cacheItemPriority = value;
            }
        }

        /// <summary>
        /// Set from the stimulsoft_guid query value on every callback and exposed read-only to host
        /// code; nothing else in this control reads it.
        /// </summary>
        private string cacheID = string.Empty;
        [Browsable(false)]
        public string CacheID
        {
            get
            {
                return cacheID;
            }
        }

        [Browsable(false)]
        public string ReportGuid
        {
            get
            {
                if (string.IsNullOrEmpty(reportGuid))
                {
                    // A new Guid has 32 hex digits once the dashes are removed, and only the first
                    // 16 are kept as the key.
                    reportGuid = Guid.NewGuid().ToString().Replace("-", "").Substring(0, 16);
                }

				return reportGuid;
            }
            set
            {
                reportGuid = value;
            }
        }

        /// <summary>
        /// Used to build the Content-Type of image replies in ProcessImageRequest, for example
        /// image/Png with this default.
        /// </summary>
        private ImageFormat imageFormat = ImageFormat.Png;
        [Browsable(false)]
        public ImageFormat ImageFormat
        {
            get
            {
                return imageFormat;
            }
            set
            {
                imageFormat = value;
            }
        }

        /// <summary>
        /// Created in the constructor with this control; ExportReport casts it to StiHtmlImageHost
        /// when it starts a file export.
        /// </summary>
        private DorlaRelImageHost webImageHost;
        [Browsable(false)]
        public DorlaRelImageHost WebImageHost
        {
            get
            {
                return webImageHost;
            }
            set
            {
                webImageHost = value;
            }
        }

        /// <summary>
        /// Extra script for the viewer page; text that does not start with &lt;script, ignoring
        /// case, is wrapped in a script element by View and RegisterClientScripts.
        /// </summary>
        private string userScript;
        [Browsable(false)]
        public string UserScript
        {
            get
            {
                return userScript;
            }
            set
            {
                userScript = value;
            }
        }
		#endregion

		#region Properties
		[Browsable(false)]
		[Description("Gets or sets a report object which is shown in the web viewer.")]
		public StiReport Report
		{			
			get
			{
				// Lazy load: a report already in the field is returned as is; otherwise the cached
				// entry under the key is used, and an empty new StiReport results when there is no
				// key or no entry.
				if (report == null)
				{
                    object reportObject = null;

                    // Testing the field rather than ReportGuid avoids generating a key only to
                    // find nothing in the cache.
                    if (!string.IsNullOrEmpty(reportGuid))
                    {
                        if (CacheMode == StiCacheMode.Page) reportObject = Page.Cache[ReportGuid];
                        else reportObject = Page.Session[ReportGuid];
                    }

                    // A live StiReport object is what the setter caches for interactive templates
                    // that need no compiling.
                    if (reportObject is StiReport)
                    {
                        report = reportObject as StiReport;
                        // The entry is written back with the current ServerTimeout and priority;
                        // Cache.Add does not replace an existing key, which is why Remove comes
                        // first.
                        if (CacheMode == StiCacheMode.Page)
                        {
                            Page.Cache.Remove(ReportGuid);
                            Page.Cache.Add(ReportGuid, report, null, System.Web.Caching.Cache.NoAbsoluteExpiration, ServerTimeout, CacheItemPriority, null);
                        }
                        else
                        {
                            Page.Session.Remove(ReportGuid);
                            Page.Session.Add(ReportGuid, report);
                        }
                    }
                    else
                    {
                        // Otherwise the entry is packed text: either a template carrying the
                        // ReportTemplate# prefix or a rendered document.
                        report = new StiReport();
                        if (reportObject != null)
                        {
                            string packedReport = reportObject as string;

                            // ReportTemplate# is 15 characters long, so Substring(15) leaves
                            // exactly the packed template. The prefixed text is stored again to
                            // renew the entry, while a packed document is only loaded and not
                            // rewritten.
                            if (packedReport.StartsWith("ReportTemplate"))
                            {
                                report.LoadPackedReportFromString(packedReport.Substring(15));

                                if (CacheMode == StiCacheMode.Page)
                                {
                                    Page.Cache.Remove(ReportGuid);
                                    Page.Cache.Add(ReportGuid, packedReport, null, System.Web.Caching.Cache.NoAbsoluteExpiration, ServerTimeout, CacheItemPriority, null);
                                }
                                else
                                {
                                    Page.Session.Remove(ReportGuid);
                                    Page.Session.Add(ReportGuid, packedReport);
                                }
                            }
                            else report.LoadPackedDocumentFromString(packedReport);
                        }
                    }
				}
				return report;
			}
			set
			{
                // Outside the designer, assigning a report also stores it under ReportGuid so
                // later callbacks can rebuild it from the cache.
                report = value;

				if (!DesignMode)
				{

                    // Nothing is stored while GetReport has handlers; the LoadReport and
                    // PreviewReport callbacks then take the report from those handlers, and
                    // OnGetReport's assignment back to Report stores nothing either.
                    if (report != null && GetReport == null)
                    {
                        string packedReport = string.Empty;

                        // Templates that request user variables or contain interactions are cached
                        // as templates, which PreviewReport later prepares with the posted values;
                        // every other report is rendered here and cached as a document.
                        if (!report.IsDocument &&
                            (report.Dictionary.IsRequestFromUserVariablesPresent || StiReportClass.IsInteractionsPresent(report)))
                        {
                            // A template that needs compiling is cached as packed text with the
                            // ReportTemplate# prefix the getter checks for.
                            if (report.NeedsCompiling)
                            {
                                packedReport = "ReportTemplate#" + report.SavePackedReportToString();
                                if (CacheMode == StiCacheMode.Page)
                                {
                                    Page.Cache.Remove(ReportGuid);
                                    Page.Cache.Add(ReportGuid, packedReport, null, System.Web.Caching.Cache.NoAbsoluteExpiration, ServerTimeout, CacheItemPriority, null);
                                }
                                else
                                {
                                    Page.Session.Remove(ReportGuid);
                                    Page.Session.Add(ReportGuid, packedReport);
                                }
                            }
                            else
                            {
                                // A template that needs no compiling is cached as the live object
                                // itself, which the getter returns without reloading.
                                if (CacheMode == StiCacheMode.Page)
                                {
                                    Page.Cache.Remove(ReportGuid);
                                    Page.Cache.Add(ReportGuid, report, null, System.Web.Caching.Cache.NoAbsoluteExpiration, ServerTimeout, CacheItemPriority, null);
                                }
                                else
                                {
                                    Page.Session.Remove(ReportGuid);
                                    Page.Session.Add(ReportGuid, report);
                                }
                            }
                        }
                        else
                        {
                            // GetDataSet is raised before rendering so that handler data is
                            // registered with the report before its pages are built; a report that
                            // is already rendered is packed as it is.
                            if(!report.IsRendered)
                            {
                                InvokeGetDataSet();
                                report.Render(false);
                            }

                            // Packed documents carry no prefix, which is how the getter tells them
                            // apart from templates.
                            packedReport = report.SavePackedDocumentToString();
                            if (CacheMode == StiCacheMode.Page)
                            {
                                Page.Cache.Remove(ReportGuid);
                                Page.Cache.Add(ReportGuid, packedReport, null, System.Web.Caching.Cache.NoAbsoluteExpiration, ServerTimeout, CacheItemPriority, null);
                            }
                            else
                            {
                                Page.Session.Remove(ReportGuid);
                                Page.Session.Add(ReportGuid, packedReport);
                            }
                        }
                    }
				}
			}
		}

        #region Internal Properties
        private string AppUrl
        {
            get
            {
                // Computed once per instance: normally the absolute request URI; with
                // RelativeUrls, the raw path and query instead.
                if (appUrl == null)
                {
                    appUrl = Page.Request.Url.AbsoluteUri;
                    if (DorlaRelViewerFxOptions.Connection.RelativeUrls)
                    {
                        appUrl = this.Page.Request.RawUrl;
                        string sessionId = Page.Request.Headers.Get("AspFilterSessionId");

                        // When the AspFilterSessionId header is present, its value is inserted as
                        // a path segment, for example /app/Viewer.aspx with header abc becomes
                        // /app/(abc)/Viewer.aspx.
                        if (!string.IsNullOrEmpty(sessionId) && sessionId.Length > 0) appUrl = InsertSessionId(appUrl, sessionId);
                    }
                }

                return appUrl;
            }
        }

        private string AppKeyUrl
        {
            get
            {
                // Returns AppUrl ready to take a command or resource name after its final equals
                // sign: /app/Viewer.aspx gives /app/Viewer.aspx?stimulsoft_viewerfx=, and
                // /app/Viewer.aspx?id=5 gives /app/Viewer.aspx?id=5&stimulsoft_viewerfx=.
                if (AppUrl.IndexOf('?') < 0) return AppUrl + "?" + appKey + "=";
                else
                {
                    if (AppUrl.IndexOf(appKey) < 0)
                    {
                        return AppUrl + "&" + appKey + "=";
                    }
                    else
                    {
                        #region Clear appUrl
                        // When the URL already carries the key, each query pair containing the key
                        // text is dropped, each remaining pair is kept followed by an ampersand,
                        // and an ampersand plus the key and an equals sign is appended, so the old
                        // value is not carried over.
                        string url = AppUrl.Substring(0, AppUrl.IndexOf('?') + 1);
                        string queryParameters = AppUrl.Substring(AppUrl.IndexOf('?') + 1);

                        foreach (string queryPair in queryParameters.Split('&'))
                        {
                            if (queryPair.IndexOf(appKey) < 0) url += queryPair + "&";
                        }
                        #endregion

                        return url + "&" + appKey + "=";
                    }
                }
            }
        }

        private string AppCacheUrl
        {
            get
            {
                // Base URL for the Flash file. It defaults to AppKeyUrl, so OnInit serves the file
                // from assembly resources; an http or https AppCacheDirectory is used as given,
                // and an existing local folder is filled with the file and addressed relative to
                // the page.
                if (appCacheUrl == null)
                {
                    appCacheUrl = AppKeyUrl;

                    if (!string.IsNullOrEmpty(AppCacheDirectory))
                    {
                        if (AppCacheDirectory.StartsWith("http://") || AppCacheDirectory.StartsWith("https://"))
                        {
                            appCacheUrl = AppCacheDirectory + "/";
                        }
                        else
                        {
                            // A relative directory is resolved against the physical application
                            // root; if that folder does not exist, the URL stays AppKeyUrl.
                            string directory = Page.Request.PhysicalApplicationPath + AppCacheDirectory.Replace("/", "\\");

                            if (Directory.Exists(directory))
                            {
                                bool resaveFile = true;

                                // The embedded ViewerFx_AspNet.swf is written when the file is
                                // missing or its byte length on disk differs; a file of equal
                                // length is left as it is.
                                byte[] resFileBuffer = GetFile("ViewerFx_AspNet.swf");
                                string fileName = directory + "\\" + "ViewerFx_AspNet.swf";

                                if (File.Exists(fileName))
                                {
                                    byte[] currentFileBuffer = File.ReadAllBytes(fileName);
                                    resaveFile = currentFileBuffer.Length != resFileBuffer.Length;
                                }

                                if (resaveFile)
                                {
                                    FileStream stream = new FileStream(fileName, FileMode.Create);
                                    stream.Write(resFileBuffer, 0, resFileBuffer.Length);
                                    stream.Close();
                                }

                                appCacheUrl = AppUrl.Substring(0, AppUrl.LastIndexOf("/") + 1) + AppCacheDirectory.Replace("\\", "/") + "/";
                            }
                        }
                    }
                }
                return appCacheUrl;
            }
        }
        #endregion

        #region Show Export Members
        [DefaultValue(true), Category("Export"),
        Description("Gets or sets a value which allows to display the export dialog, or to export with the default settings.")]
        public bool ShowExportDialog
        {
            get
            {
                return showExportDialog;
            }
            set
            {
                showExportDialog = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the report document file.")]
        public bool ShowExportToDocument
        {
            get
            {
                return showExportToDocument;
            }
            set
            {
                showExportToDocument = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the PDF format.")]
        public bool ShowExportToPdf
        {
            get
            {
                return showExportToPdf;
            }
            set
            {
                showExportToPdf = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the XPS format.")]
        public bool ShowExportToXps
        {
            get
            {
                return showExportToXps;
            }
            set
            {
                showExportToXps = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the Power Point 2007-2010 format.")]
        public bool ShowExportToPpt
        {
            get
            {
                return showExportToPpt;
            }
            set
            {
                showExportToPpt = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the HTML format.")]
        public bool ShowExportToHtml
        {
            get
            {
                return showExportToHtml;
            }
            set
            {
                showExportToHtml = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the MHT (Web Archive) format.")]
        public bool ShowExportToMht
        {
            get
            {
                return showExportToMht;
            }
            set
            {
                showExportToMht = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the TEXT format.")]
        public bool ShowExportToText
        {
            get
            {
                return showExportToText;
            }
            set
            {
                showExportToText = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the RTF format.")]
        public bool ShowExportToRtf
        {
            get
            {
                return showExportToRtf;
            }
            set
            {
                showExportToRtf = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the Word 2007-2010 format.")]
        public bool ShowExportToWord2007
        {
            get
            {
                return showExportToWord2007;
            }
            set
            {
                showExportToWord2007 = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the Open Document Text format.")]
        public bool ShowExportToOpenDocumentWriter
        {
            get
            {
                return showExportToOpenDocumentWriter;
            }
            set
            {
                showExportToOpenDocumentWriter = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the Excel BIFF format.")]
        public bool ShowExportToExcel
        {
            get
            {
                return showExportToExcel;
            }
            set
            {
                showExportToExcel = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the ExcelXML format.")]
        public bool ShowExportToExcelXml
        {
            get
            {
                return showExportToExcelXml;
            }
            set
            {
                showExportToExcelXml = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the Excel2007-2010 format.")]
        public bool ShowExportToExcel2007
        {
            get
            {
                return showExportToExcel2007;
            }
            set
            {
                showExportToExcel2007 = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the Open Document Calc format.")]
        public bool ShowExportToOpenDocumentCalc
        {
            get
            {
                return showExportToOpenDocumentCalc;
            }
            set
            {
                showExportToOpenDocumentCalc = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the CSV format.")]
        public bool ShowExportToCsv
        {
            get
            {
                return showExportToCsv;
            }
            set
            {
                showExportToCsv = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the DBF format.")]
        public bool ShowExportToDbf
        {
            get
            {
                return showExportToDbf;
            }
            set
            {
                showExportToDbf = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the XML format.")]
        public bool ShowExportToXml
        {
            get
            {
                return showExportToXml;
            }
            set
            {
                showExportToXml = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the DIF format.")]
        public bool ShowExportToDif
        {
            get
            {
                return showExportToDif;
            }
            set
            {
                showExportToDif = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the Sylk format.")]
        public bool ShowExportToSylk
        {
            get
            {
                return showExportToSylk;
            }
            set
            {
                showExportToSylk = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the BMP image format.")]
        public bool ShowExportToBmp
        {
            get
            {
                return showExportToBmp;
            }
            set
            {
                showExportToBmp = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the GIF image format.")]
        public bool ShowExportToGif
        {
            get
            {
                return showExportToGif;
            }
            set
            {
                showExportToGif = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the JPEG image format.")]
        public bool ShowExportToJpeg
        {
            get
            {
                return showExportToJpeg;
            }
            set
            {
                showExportToJpeg = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the PCX image format.")]
        public bool ShowExportToPcx
        {
            get
            {
                return showExportToPcx;
            }
            set
            {
                showExportToPcx = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the PNG image format.")]
        public bool ShowExportToPng
        {
            get
            {
                return showExportToPng;
            }
            set
            {
                showExportToPng = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the TIFF image format.")]
        public bool ShowExportToTiff
        {
            get
            {
                return showExportToTiff;
            }
            set
            {
                showExportToTiff = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the Metafile image format.")]
        public bool ShowExportToMetafile
        {
            get
            {
                return showExportToMetafile;
            }
            set
            {
                showExportToMetafile = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the SVG image format.")]
        public bool ShowExportToSvg
        {
            get
            {
                return showExportToSvg;
            }
            set
            {
                showExportToSvg = value;
            }
        }

        [Category("Export")]
        [DefaultValue(true)]
        [Description("Gets or sets a value which indicates that the user can save the report from the web viewer to the SVGZ image format.")]
        public bool ShowExportToSvgz
        {
            get
            {
                return showExportToSvgz;
            }
            set
            {
                showExportToSvgz = value;
            }
        }
        #endregion

        [DefaultValue(false), Category("Settings")]
        public bool DataEncryption
        {
            get
            {
                return dataEncryption;
            }
            set
            {
                dataEncryption = value;
            }
        }

        /// <summary>
        /// The setter discards the assigned value, so the getter returns the initial Normal.
        /// </summary>
        private StiImageQuality imageQuality = StiImageQuality.Normal;
        [Category("Settings")]
        [Obsolete("This property is obsolete. Please use DorlaRelViewerFxOptions.Print.ImageQuality instead.")]
        [Browsable(false)]
        public StiImageQuality ImageQuality
        {
            get
            {
                return imageQuality;
            }
            set
            {

            }
        }
		#endregion


		#region Event Members
        public event StiPreInitEventHandler PreInit;
        private void InvokePreInit(DorlaRelViewerFx viewer)
        {
            OnPreInit(new StiPreInitEventArgs(viewer));
        }
        /// <summary>
        /// Generates the StiPreInit event.
        /// </summary>
        protected virtual void OnPreInit(StiPreInitEventArgs e)
        {
            if (PreInit != null) PreInit(this, e);
        }


        public event StiGetReportEventHandler GetReport;

        /// <summary>
        /// Passes the current Report, which the getter may load from the cache at this point, so
        /// reportGuid must already be set for the cached report to be found.
        /// </summary>
        private void InvokeGetReport()
        {
            OnGetReport(new StiGetReportEventArgs(this.Report));
        }

        /// <summary>
        /// Generates the StiGetReport event.
        /// </summary>
        protected virtual void OnGetReport(StiGetReportEventArgs e)
        {
            if (GetReport != null)
            {
                GetReport(this, e);
                // Writing back through the setter stores nothing in the cache, because GetReport
                // is not null on this path.
                this.Report = e.Report;
            }
        }


        public event StiGetDataSetEventHandler GetDataSet;

        private void InvokeGetDataSet()
        {
            OnGetDataSet(new StiGetDataSetEventArgs(this.Report));
        }

        private void InvokeGetDataSet(StiReport report)
        {
            OnGetDataSet(new StiGetDataSetEventArgs(report));
        }
        /// <summary>
        /// Generates the StiGetDataSet event.
        /// </summary>
        protected virtual void OnGetDataSet(StiGetDataSetEventArgs e)
        {
            // A non-null DataSet is registered with this.Report, the control's current report; a
            // null DataSet, or no handler, leaves that report unchanged.
            if (GetDataSet != null)
            {
                GetDataSet(this, e);
                if (e.DataSet != null) this.Report.RegData(e.DataSet);
            }
        }

        public event StiExitEventHandler Exit;
        private void InvokeExit()
        {
            OnExit(new StiExitEventArgs());
        }
        /// <summary>
        /// Generates the StiExit event.
        /// </summary>
        protected virtual void OnExit(StiExitEventArgs e)
        {
            if (Exit != null) Exit(this, e);
        }

        public event StiExportReportEventHandler ReportExport;
        private void InvokeReportExport(StiReport report, Stimulsoft.Report.Export.StiExportSettings settings, StiEmailSettings emailSettings, bool isPrinting)
        {
            OnReportExport(new StiExportReportEventArgs(report, settings, emailSettings, isPrinting));
        }
        /// <summary>
        /// Generates the StiReportExport event.
        /// </summary>
        protected virtual void OnReportExport(StiExportReportEventArgs e)
        {
            if (ReportExport != null) ReportExport(this, e);
        }

        [Description("Occurs when click on the design button."), Category("WebForms")]
        public event StiReportDesignEventHandler ReportDesign;
        private void InvokeReportDesign()
        {
            OnReportDesign(new StiReportDesignEventArgs(this.Report));
        }
        /// <summary>
        /// Generates the StiReportDesign event.
        /// </summary>
        protected virtual void OnReportDesign(StiReportDesignEventArgs e)
        {
            if (ReportDesign != null) ReportDesign(this, e);
        }
		#endregion

		#region Members
		/// <summary>
		/// Raises GetReport, then raises GetDataSet only when the resulting report is a template;
		/// for a rendered document the data step is skipped.
		/// </summary>
		private void InvokeGetReportAndDataSet()
		{
			InvokeGetReport();
			if (!Report.IsDocument)InvokeGetDataSet();
		}

        /// <summary>
        /// Handles every request before rendering: image requests and viewer callbacks are answered
        /// here, while ordinary page requests fall through to base.OnInit.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (!DesignMode && (this.Page != null))
            {
                InvokePreInit(this);
                // StiCrypt receives this control before any Decrypt, Encrypt or SetClientKey call
                // made during this request.
                StiCrypt.Viewer = this;

                // A true result, even when no image was found, returns at once and skips the
                // callback handling and base.OnInit.
                if (ProcessImageRequest() == true)
                    return;

                // Null means an ordinary page request; any other value, the empty string included,
                // is handled as a callback.
                string reqAppKey = this.Page.Request.QueryString.Get(appKey);

                if (reqAppKey != null)
                {
                    cacheID = this.Page.Request.QueryString.Get("stimulsoft_guid");
                    // The body is base64 text in the request encoding; its layers come off in the
                    // reverse of the order ResponseData builds a reply: base64 first, then
                    // encryption, then compression.
                    byte[] inData = this.Page.Request.BinaryRead(this.Page.Request.ContentLength);
                    string inString = this.Page.Request.ContentEncoding.GetString(inData);
                    inData = Convert.FromBase64String(inString);
                    // InitializeProvider is not decrypted, because its body is the client key
                    // handed to StiCrypt.SetClientKey below.
                    if (this.DataEncryption && reqAppKey != "InitializeProvider")
                    {
                        inData = StiCrypt.Decrypt(inData);
                    }

                    // InitializeProvider is unpacked even with compression off, matching its
                    // reply, which is packed regardless of DataCompression.
                    if (DataCompression || reqAppKey == "InitializeProvider")
                    {
                        inData = Stimulsoft.Base.StiGZipHelper.Unpack(inData);
                    }

                    // The unpacked bytes are read back as text in the request encoding; every
                    // branch below works on this string.
                    string inDataString = this.Page.Request.ContentEncoding.GetString(inData);
                    string outString = string.Empty;
                    switch (reqAppKey)
                    {
                        #region  InitializeProvider
                        // Handshake that tells the client which compression and encryption
                        // settings the server uses and sends the public server key.
                        case "InitializeProvider":
							if (DataEncryption)
							{
								StiCrypt.SetClientKey(inDataString);
							}
							// Example: with defaults the reply text is
							// <Initialization><DataCompression>True</DataCompression><DataEncryption>False</DataEncryption><PublicServerKey>…</PublicServerKey></Initialization>.
							string initString = string.Format("<Initialization><DataCompression>{0}</DataCompression><DataEncryption>{1}</DataEncryption><PublicServerKey>{2}</PublicServerKey></Initialization>",
									DataCompression, DataEncryption, StiCrypt.PublicServerKey);
							// The reply is packed as text and written through ResponseBuffer
							// directly, so it is neither encrypted nor wrapped a second time by
							// ResponseData.
							initString = Stimulsoft.Base.StiGZipHelper.Pack(initString);
							byte[] initBuffer = Encoding.UTF8.GetBytes(initString);
							ResponseBuffer(initBuffer);
							break;
                        #endregion

                        #region LoadReport
                        case "LoadReport":
                            // The body is the report key; it goes into the field so the Report
                            // getter loads the cached report before GetReport handlers see it.
                            reportGuid = inDataString;
                            InvokeGetReportAndDataSet();
							// The snapshot text goes back through ResponseData with the agreed
							// compression and encryption.
							outString = StiReportClass.GetReportSnapshot(Report);
							ResponseData(outString);
							break;
                        #endregion

                        #region LoadReportFile
                        case "LoadReportFile":

                            // The body is a path relative to the application root;
                            // GetReportFilePath throws for any path that resolves outside it.
                            string reportFilePath = GetReportFilePath(inDataString);
                            // A new report goes into the field directly, bypassing the setter, so
                            // nothing is cached; names ending in .mrt load as templates and any
                            // other name loads as a rendered document.
                            report = new StiReport();
                            if (inDataString.EndsWith(".mrt"))
                                Report.Load(reportFilePath);
                            else Report.LoadDocument(reportFilePath);
							outString = StiReportClass.GetReportSnapshot(Report);
							ResponseData(outString);
							break;
                        #endregion

                        #region LoadConfiguration
                        case "LoadConfiguration":
							// Returns the configuration XML built by PrepareConfig.
							outString = PrepareConfig();
							ResponseData(outString);
							break;
                        #endregion

                        #region LoadLanguage
						case "LoadLanguage":
							// The body is a language file name such as en.xml, resolved inside
							// LocalizationDirectory.
							outString = GetLanguageFile(inDataString);
							ResponseData(outString);
							break;
						#endregion

						#region PreviewReport
						case "PreviewReport":

							// The body is XML that also carries the report key; GetXmlKeyValue
							// takes it out by plain string search.
							this.ReportGuid = GetXmlKeyValue(inDataString, "ReportGuid");

							InvokeGetReport();
							
							// The whole posted body is passed to PrepareReportTemplate along with
							// the current report; GetDataSet is then raised for the prepared
							// report, and that report's snapshot is returned.
							StiReport preparedReport = StiReportClass.PrepareReportTemplate(this.Report, inDataString);
							InvokeGetDataSet(preparedReport);

							outString = StiReportClass.GetReportSnapshot(preparedReport, inDataString, true);
							ResponseData(outString);
                            break;
                        #endregion

                        #region ExportReport
                        case "ExportReport":
							// File export: the exported file is written to the response by
							// StiExportsClass.
							ExportReport(inDataString, false);
							break;

						case "SendEmailReport":
							// Same parsing as ExportReport; the flag makes it email the report and
							// answer with the result text instead of a file.
							ExportReport(inDataString, true);
							break;
						#endregion

						#region ExitViewer
						case "ExitViewer":
                            // Only raises Exit; no reply is written, so the request continues
                            // through the page's normal lifecycle.
                            InvokeExit();
							break;
						#endregion

						#region DesignReport
						case "DesignReport":
                            // The key comes from the stimulsoft_reportguid query value rather than
                            // the body, and ReportDesign receives the cached report; no reply is
                            // written.
                            reportGuid = this.Page.Request.QueryString.Get("stimulsoft_reportguid");
							InvokeReportDesign();
                            break;
						#endregion

                        // Any other value is taken as the name of an embedded resource, such as
                        // swfobject.js, ViewerFx_AspNet.swf or get_flash_player.gif.
                        default:

                            #region Send resources
                            string contentType = "text/html";
                            // Content type comes from the text .js, .swf or .gif found after the
                            // first character, later checks winning; swfobject.js gives
                            // application/x-javascript, and a name matching none stays text/html.
                            if (reqAppKey.IndexOf(".js") > 0) contentType = "application/x-javascript";
                            if (reqAppKey.IndexOf(".swf") > 0) contentType = "application/x-shockwave-flash";
                            if (reqAppKey.IndexOf(".gif") > 0) contentType = "image/gif";

                            // A name with no matching embedded resource makes GetFile throw, since
                            // the resource stream is null.
                            byte[] buffer = GetFile(reqAppKey);
                            // Resources are sent publicly cacheable for 15 minutes, unlike
                            // callback replies, which are marked no-cache.
                            ResponseBuffer(buffer, contentType, 15);
                            #endregion
                            break;
                    }
				}
			}

            // Ordinary page requests, and callbacks whose branch writes no reply, continue to the
            // base implementation here.
            base.OnInit(e);
        }

		/// <summary>
		/// Builds the configuration XML the client reads, from DorlaRelViewerFxOptions, StiOptions
		/// and this control's properties. Each setting becomes an element whose text is the value,
		/// with booleans written by ToString as True or False.
		/// </summary>
		private string PrepareConfig()
		{
            #region Prepare config
            XmlDocument xmlConfig = new XmlDocument();
			
            XmlDeclaration xmldecl;
			xmldecl = xmlConfig.CreateXmlDeclaration("1.0", "utf-8", null);
            xmlConfig.AppendChild(xmldecl);

			XmlElement generalElement = null;
			XmlElement localElement = null;
			XmlElement subElement = null;

            // This StiSerializer element becomes the DocumentElement; later sections reach it
            // through xmlConfig.DocumentElement once localElement has been reused for section
            // elements.
            localElement = xmlConfig.CreateElement("StiSerializer");
            localElement.SetAttribute("type", "Net");
            localElement.SetAttribute("version", "1.02");
            localElement.SetAttribute("application", "StiOptions");
            xmlConfig.AppendChild(localElement);

            generalElement = xmlConfig.CreateElement("Appearance");
            localElement.AppendChild(generalElement);

			subElement = xmlConfig.CreateElement("ShowTooltipsHelp");
            subElement.InnerText = DorlaRelViewerFxOptions.Appearance.ShowTooltipsHelp.ToString();
            generalElement.AppendChild(subElement);

			subElement = xmlConfig.CreateElement("ShowFormsHelp");
            subElement.InnerText = DorlaRelViewerFxOptions.Appearance.ShowFormsHelp.ToString();
            generalElement.AppendChild(subElement);

			subElement = xmlConfig.CreateElement("ShowFormsHints");
            subElement.InnerText = DorlaRelViewerFxOptions.Appearance.ShowFormsHints.ToString();
            generalElement.AppendChild(subElement);

			subElement = xmlConfig.CreateElement("DateFormat");
			subElement.InnerText = DorlaRelViewerFxOptions.Appearance.DateFormat;
			generalElement.AppendChild(subElement);

            generalElement = xmlConfig.CreateElement("Connection");
            localElement.AppendChild(generalElement);

            subElement = xmlConfig.CreateElement("ClientRepeatCount");
            subElement.InnerText = DorlaRelViewerFxOptions.Connection.ClientRepeatCount.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ClientRequestTimeout");
            subElement.InnerText = DorlaRelViewerFxOptions.Connection.ClientRequestTimeout.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("EnableDataLogger");
            subElement.InnerText = DorlaRelViewerFxOptions.Connection.EnableDataLogger.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowCancelButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Connection.ShowCancelButton.ToString();
            generalElement.AppendChild(subElement);

            generalElement = xmlConfig.CreateElement("AboutDialog");
            localElement.AppendChild(generalElement);

            subElement = xmlConfig.CreateElement("TextLine1");
            subElement.InnerText = DorlaRelViewerFxOptions.AboutDialog.TextLine1;
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("TextLine2");
            subElement.InnerText = DorlaRelViewerFxOptions.AboutDialog.TextLine2;
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("Url");
            subElement.InnerText = DorlaRelViewerFxOptions.AboutDialog.Url;
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("UrlText");
            subElement.InnerText = DorlaRelViewerFxOptions.AboutDialog.UrlText;
            generalElement.AppendChild(subElement);

			// Localizations, Engine and Print are top-level sections beside Appearance, Connection
			// and AboutDialog.
			localElement = xmlConfig.CreateElement("Localizations");
			xmlConfig.DocumentElement.AppendChild(localElement);

			subElement = xmlConfig.CreateElement("Localization");
			subElement.InnerText = this.Localization;
			localElement.AppendChild(subElement);

            localElement = xmlConfig.CreateElement("Engine");
            xmlConfig.DocumentElement.AppendChild(localElement);

            subElement = xmlConfig.CreateElement("InterpretFontSizeInHtmlTagsAsInHtml");
            subElement.InnerText = StiOptions.Engine.WYSIWYG.InterpreteFontSizeInHtmlTagsAsInHtml.ToString();
            localElement.AppendChild(subElement);

            localElement = xmlConfig.CreateElement("Print");
            xmlConfig.DocumentElement.AppendChild(localElement);

            subElement = xmlConfig.CreateElement("AutoPageOrientation");
            subElement.InnerText = DorlaRelViewerFxOptions.Print.AutoPageOrientation.ToString();
            localElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("AutoPageScale");
            subElement.InnerText = DorlaRelViewerFxOptions.Print.AutoPageScale.ToString();
            localElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("AllowDefaultPrint");
            subElement.InnerText = DorlaRelViewerFxOptions.Print.AllowDefaultPrint.ToString();
            localElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("AllowPrintToPdf");
            subElement.InnerText = DorlaRelViewerFxOptions.Print.AllowPrintToPdf.ToString();
            localElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("AllowPrintToHtml");
            subElement.InnerText = DorlaRelViewerFxOptions.Print.AllowPrintToHtml.ToString();
            localElement.AppendChild(subElement);

            // Theme sits directly under the root, not inside any section.
            subElement = xmlConfig.CreateElement("Theme");
            subElement.InnerText = ThemeName.ToString();
            xmlConfig.DocumentElement.AppendChild(subElement);

            localElement = xmlConfig.CreateElement("Viewer");
            xmlConfig.DocumentElement.AppendChild(localElement);

            subElement = xmlConfig.CreateElement("ExitOnServer");
            // True when at least one Exit handler is attached, otherwise False.
            subElement.InnerText = (Exit != null).ToString();
            localElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ExitUrl");
            subElement.InnerText = this.ExitUrl;
            localElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("Title");
            subElement.InnerText = this.BrowserTitle;
            localElement.AppendChild(subElement);

            generalElement = xmlConfig.CreateElement("Appearance");
            localElement.AppendChild(generalElement);

            subElement = xmlConfig.CreateElement("AllowDrawSegmentMode");
            subElement.InnerText = StiOptions.Viewer.AllowDrawSegmentMode.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("AutoHideScrollbars");
            subElement.InnerText = DorlaRelViewerFxOptions.Appearance.AutoHideScrollbars.ToString();
            generalElement.AppendChild(subElement);

            // Written as alpha, red, green and blue in decimal, so Color.Red becomes 255, 255, 0,
            // 0.
            Color currentPageBorderColor = DorlaRelViewerFxOptions.Appearance.CurrentPageBorderColor;
            subElement = xmlConfig.CreateElement("CurrentPageBorderColor");
            subElement.InnerText = string.Format("{0}, {1}, {2}, {3}", currentPageBorderColor.A,
                currentPageBorderColor.R, currentPageBorderColor.G, currentPageBorderColor.B);
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("OpenLinksTarget");
            subElement.InnerText = DorlaRelViewerFxOptions.Appearance.OpenLinksTarget;
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("VariablesPanelColumns");
            subElement.InnerText = DorlaRelViewerFxOptions.Appearance.VariablesPanelColumns.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("VariablesPanelEditorWidth");
            subElement.InnerText = DorlaRelViewerFxOptions.Appearance.VariablesPanelEditorWidth.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowEmailDialog");
            subElement.InnerText = DorlaRelViewerFxOptions.Appearance.ShowEmailDialog.ToString();
            generalElement.AppendChild(subElement);

            generalElement = xmlConfig.CreateElement("Toolbar");
            localElement.AppendChild(generalElement);

            subElement = xmlConfig.CreateElement("ShowMainToolbar");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowMainToolbar.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowNavigateToolbar");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowNavigateToolbar.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowViewModeToolbar");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowViewModeToolbar.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowAboutButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowAboutButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowBookmarksButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowBookmarksButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExitButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowExitButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowFindButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowFindButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowFirstPageButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowFirstPageButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowFullScreenButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowFullScreenButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowGoToPageButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowGoToPageButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowLastPageButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowLastPageButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowNextPageButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowNextPageButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowOpenButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowOpenButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowPageViewModeContinuousButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowPageViewModeContinuousButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowPageViewModeMultipleButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowPageViewModeMultipleButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowPageViewModeSingleButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowPageViewModeSingleButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowParametersButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowParametersButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowParametersPanel");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowParametersPanel.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowPreviousPageButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowPreviousPageButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowPrintButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowPrintButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowSaveButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowSaveButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowThumbnailsButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowThumbnailsButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowDesignButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowDesignButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowSendEMailButton");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowSendEMailButton.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowZoom");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.ShowZoom.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("Zoom");
            subElement.InnerText = DorlaRelViewerFxOptions.Toolbar.Zoom.ToString();
            generalElement.AppendChild(subElement);

            // The export flags come from this control rather than from DorlaRelViewerFxOptions, so
            // each viewer instance can differ.
            generalElement = xmlConfig.CreateElement("Exports");
            localElement.AppendChild(generalElement);

            subElement = xmlConfig.CreateElement("ShowExportDialog");
            subElement.InnerText = this.ShowExportDialog.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToDocument");
            subElement.InnerText = this.ShowExportToDocument.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToPdf");
            subElement.InnerText = this.ShowExportToPdf.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToXps");
            subElement.InnerText = this.ShowExportToXps.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToPpt");
            subElement.InnerText = this.ShowExportToPpt.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToHtml");
            subElement.InnerText = this.ShowExportToHtml.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToMht");
            subElement.InnerText = this.ShowExportToMht.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToText");
            subElement.InnerText = this.ShowExportToText.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToRtf");
            subElement.InnerText = this.ShowExportToRtf.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToWord2007");
            subElement.InnerText = this.ShowExportToWord2007.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToOpenDocumentWriter");
            subElement.InnerText = this.ShowExportToOpenDocumentWriter.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToExcel");
            subElement.InnerText = this.ShowExportToExcel.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToExcelXml");
            subElement.InnerText = this.ShowExportToExcelXml.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToExcel2007");
            subElement.InnerText = this.ShowExportToExcel2007.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToOpenDocumentCalc");
            subElement.InnerText = this.ShowExportToOpenDocumentCalc.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToCsv");
            subElement.InnerText = this.ShowExportToCsv.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToDbf");
            subElement.InnerText = this.ShowExportToDbf.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToXml");
            subElement.InnerText = this.ShowExportToXml.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToDif");
            subElement.InnerText = this.ShowExportToDif.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToSylk");
            subElement.InnerText = this.ShowExportToSylk.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToBmp");
            subElement.InnerText = this.ShowExportToBmp.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToGif");
            subElement.InnerText = this.ShowExportToGif.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToJpeg");
            subElement.InnerText = this.ShowExportToJpeg.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToPcx");
            subElement.InnerText = this.ShowExportToPcx.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToPng");
            subElement.InnerText = this.ShowExportToPng.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToTiff");
            subElement.InnerText = this.ShowExportToTiff.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToMetafile");
            subElement.InnerText = this.ShowExportToMetafile.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToSvg");
            subElement.InnerText = this.ShowExportToSvg.ToString();
            generalElement.AppendChild(subElement);

            subElement = xmlConfig.CreateElement("ShowExportToSvgz");
            subElement.InnerText = this.ShowExportToSvgz.ToString();
            generalElement.AppendChild(subElement);
			// OuterXml includes the XML declaration appended first, followed by the StiSerializer
			// root.
			return xmlConfig.OuterXml;
			#endregion
		}

		/// <summary>
		/// Returns the language file as text; when a matching .ext.xml file exists, its
		/// Localization element is appended inside the main file's Localization element and the
		/// merged document is returned instead.
		/// </summary>
		private string GetLanguageFile(string fileName)
		{
			#region Get Language File
			string filePath = GetLocalizationFilePath(fileName);
			// Example: en.xml loses its last three characters to leave en., then becomes
			// en.ext.xml; both paths pass through the directory check.
			string extFilePath = GetLocalizationFilePath(fileName.Substring(0, fileName.Length - 3) + "ext.xml");
			if (File.Exists(extFilePath))
			{
				#region Process externals
				XmlDocument extDoc = new XmlDocument();
				// With no XmlResolver, external entities and DTDs are not fetched while the file
				// loads.
				extDoc.XmlResolver = null;
				extDoc.Load(extFilePath);
				XmlNode extRootNode = extDoc.GetElementsByTagName("Localization").Item(0); 

				XmlDocument orgDoc = new XmlDocument();
				orgDoc.XmlResolver = null;
				orgDoc.Load(filePath);
				XmlNode orgRootNode = orgDoc.GetElementsByTagName("Localization").Item(0);
				
				// ImportNode copies the whole extension subtree into the main document, which is
				// required before it can be appended there.
				XmlNode extRootNodeImported = orgDoc.ImportNode(extRootNode, true);
				orgRootNode.AppendChild(extRootNodeImported);

				return orgDoc.InnerXml;
				#endregion
			}

			// Without an extension file, the main file is returned exactly as read.
			StreamReader reader = new StreamReader(filePath);
			string str = reader.ReadToEnd();
			reader.Close();

			return str;
			#endregion
		}

		/// <summary>
		/// Resolves a file name inside LocalizationDirectory and throws UnauthorizedAccessException
		/// when the result lies outside it.
		/// </summary>
		private string GetLocalizationFilePath(string fileName)
		{
			// Appending x and taking the directory name yields the normalised directory itself
			// when LocalizationDirectory ends with a separator: D:\site\Localization\ plus x gives
			// D:\site\Localization, and the separator is then added back.
			string baseDirectory = Path.GetDirectoryName(Path.GetFullPath(LocalizationDirectory + "x"));
			if (!baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString())) baseDirectory += Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(LocalizationDirectory + fileName);
			// Case-insensitive prefix check: en.xml resolves to D:\site\Localization\en.xml and
			// passes, while ..\web.config resolves to D:\site\web.config and is rejected.
			if (!fullPath.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase))
				throw new UnauthorizedAccessException("The localization file must be located in the localization directory.");
			return fullPath;
		}

		/// <summary>
		/// Same confinement as GetLocalizationFilePath, with the physical application root as the
		/// base.
		/// </summary>
		private string GetReportFilePath(string fileName)
		{
			string baseDirectory = Path.GetFullPath(Page.Request.PhysicalApplicationPath);
			if (!baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString())) baseDirectory += Path.DirectorySeparatorChar;
			// Path.Combine returns a rooted name unchanged, so an absolute path passes only if it
			// already lies under the root; Reports\a.mrt resolves to the root plus Reports\a.mrt.
			string fullPath = Path.GetFullPath(Path.Combine(baseDirectory, fileName));
			if (!fullPath.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase))
				throw new UnauthorizedAccessException("The report file must be located in the application directory.");
			return fullPath;
		}

		/// <summary>
		/// Parses the posted export request, rebuilds the report from it, raises ReportExport, then
		/// either emails the result or streams the exported file to the response.
		/// </summary>
		public void ExportReport(string postString, bool email)
		{
            StiExportFormat format = StiExportFormat.None;
            XmlNode exportSettingsNode = null;
			XmlNode emailOptionsNode = null;
			bool openAfterExport = true;
			bool isPrinting = false;

			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(postString);

			// Only direct children of the root are read; unknown names are ignored, and a repeated
			// element overrides the earlier one.
			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
			{
				switch (node.Name)
				{
					case "Format":
                        // Enum.Parse throws for a name that is not an StiExportFormat member;
                        // without a Format element the format stays None.
                        format = (StiExportFormat)Enum.Parse(typeof(StiExportFormat), node.InnerText); 
						break;

					case "Settings":
                        exportSettingsNode = node;
						break;

					case "EmailOptions":
						emailOptionsNode = node;
						break;

					case "OpenAfterExport":
						// The value is inverted: the text true gives openAfterExport false, and a
						// missing element leaves it true.
						openAfterExport = !Convert.ToBoolean(node.InnerText);
						break;

					case "Print":
						// The element's presence alone marks printing; its content is not read.
						isPrinting = true;
						break;
				}
			}

			// The report is rebuilt from the whole posted XML and placed in the field directly, so
			// the cached report is not touched.
			this.report = StiReportClass.GetReportObject(postString);

            Stimulsoft.Report.Export.StiExportSettings exportSettings = StiExportsClass.GetExportSettings(format, exportSettingsNode);
			StiEmailSettings emailSettings = StiExportsClass.GetEmailSettings(emailOptionsNode);

			// ReportExport fires before the export or email, with the same settings objects that
			// are used afterwards.
			InvokeReportExport(report, exportSettings, emailSettings, isPrinting);
            
            if (email)
			{
				// The text SendEmail returns goes back through ResponseData like any other
				// callback reply.
				ResponseData(StiExportsClass.SendEmail(Report, exportSettings, emailSettings));
			}
			else
			{
				// openAfterExport and isPrinting are passed on unchanged to StiExportsClass, which
				// writes the file to the page response.
				StiExportsClass.ExportReport(Page, Report, exportSettings, (StiHtmlImageHost)WebImageHost, openAfterExport, isPrinting);
			}
		}

		/// <summary>
		/// Returns the text between the first &lt;key&gt; and the first &lt;/key&gt; by plain
		/// string search, or an empty string when either tag is missing.
		/// </summary>
		private string GetXmlKeyValue(string value, string key)
		{
			if ((value.IndexOf("<" + key + ">") < 0) || (value.IndexOf("</" + key + ">") < 0)) return string.Empty;
			// Example: for <r><ReportGuid>ab12</ReportGuid></r> and key ReportGuid, Remove cuts at
			// the closing tag to leave <r><ReportGuid>ab12, and Substring starts at 3 + 10 + 2 =
			// 15, giving ab12.
			return value.Remove(value.IndexOf("</" + key + ">")).Substring(value.IndexOf("<" + key + ">") + key.Length + 2);
		}

		/// <summary>
		/// Builds Major.Minor.Build of the assembly that defines StiReport, followed by from and a
		/// fixed text; control is empty, so nothing precedes the version.
		/// </summary>
		private string GetProductVersion()
		{
			string control = string.Empty;
			Version version = Assembly.GetAssembly(typeof(StiReport)).GetName().Version;
			string str = string.Format("{0}{1}.{2}.{3} from {4:D}",
				control,
				version.Major.ToString(), version.Minor.ToString(), version.Build.ToString(),
				"10 April 2014");
			return str;
		}

		/// <summary>
		/// Serves an image cached under the stimulreport_image query value and ends the response.
		/// It returns true whenever that value is present, even if nothing is cached for it, and
		/// false in the designer or when the value is absent.
		/// </summary>
		public bool ProcessImageRequest() 
		{
			if (!DesignMode)
			{
				string imageGuid = this.Page.Request.QueryString.Get("stimulreport_image");

                if (imageGuid != null)
                {
                    byte[] buffer = null;
                    // The entry is read as a byte array from whichever store CacheMode selects; a
                    // missing key yields null and nothing is written.
                    if (CacheMode == StiCacheMode.Page) buffer = (byte[])Page.Cache[imageGuid];
                    else buffer = (byte[])Page.Session[imageGuid];

                    if (buffer != null)
                    {
                        // Content type is image/ plus the ImageFormat name, for example image/Png
                        // for the default.
                        Page.Response.ContentType = "image/" + ImageFormat.ToString();
                        Page.Response.BinaryWrite(buffer);
                        Page.Response.End();
                    }
                    // True even when no image was written, so OnInit still stops handling this
                    // request.
                    return true;
                }
			}
			return false;
		}

		/// <summary>
		/// Looks up an embedded resource named Stimulsoft.Report.WebFx.Resources. plus the file
		/// name; GetManifestResourceStream returns null when no such resource exists.
		/// </summary>
		private static Stream GetFileStream(string fileName)
		{
			Assembly assembly = typeof(DorlaRelViewerFx).Assembly;
            Stream stream = assembly.GetManifestResourceStream("Stimulsoft.Report.WebFx.Resources." + fileName);
			return stream;
		}

		/// <summary>
		/// Reads a whole embedded resource into memory; a null stream from a missing resource makes
		/// stream.Length throw.
		/// </summary>
		private static byte[] GetFile(string fileName)
		{
			Stream stream = GetFileStream(fileName);
			byte[] buffer = new byte[stream.Length];

			stream.Read(buffer, 0, buffer.Length);
			stream.Close();

			return buffer;
		}

		/// <summary>
		/// Extracts an embedded image into the folder named by the Temp environment variable,
		/// writing it once and reusing the file afterwards, and returns its local path for the
		/// designer's HTML.
		/// </summary>
		private static string GetImageUrl(string imageName)
		{
			string tempDir = Environment.GetEnvironmentVariable("Temp");
			string tempFile = Path.Combine(tempDir, imageName);
			
			if (!File.Exists(tempFile))
			{
				Stream stream = GetFileStream(imageName);
				Bitmap bmp = new Bitmap(stream);
				bmp.Save(tempFile);
				bmp.Dispose();
			}
			return tempFile;
		}

		/// <summary>
		/// Encodes a reply as UTF-8, optional gzip, optional encryption, then base64, the reverse
		/// of how OnInit decodes requests, and sends it as no-cache text/html.
		/// </summary>
		private void ResponseData(string data)
		{
			byte[] buf = System.Text.Encoding.UTF8.GetBytes(data);

			if (this.DataCompression)
			{
				buf = Stimulsoft.Base.StiGZipHelper.Pack(buf);
			}

			if (this.DataEncryption)
			{
				buf = StiCrypt.Encrypt(buf);
			}

			// Example: with compression on and encryption off, the text is UTF-8 encoded, packed,
			// then base64 encoded, so the client removes base64 first and then unpacks.
			string val = Convert.ToBase64String(buf);

			buf = this.Page.Request.ContentEncoding.GetBytes(val);
			ResponseBuffer(buf);
		}

		private void ResponseBuffer(byte[] buffer)
		{
			ResponseBuffer(buffer, "text/html", 0);
		}

		private void ResponseBuffer(byte[] buffer, string contentType)
		{
			ResponseBuffer(buffer, contentType, 0);
		}

        /// <summary>
        /// Writes a complete reply and ends the response. A cacheTimeout in minutes above zero
        /// makes the reply publicly cacheable for that long; zero or less marks it no-cache and
        /// already expired.
        /// </summary>
        private void ResponseBuffer(byte[] buffer, string contentType, int cacheTimeout)
        {
            // The control's report is disposed before every reply, so it must not be used after
            // responding; later callbacks rebuild it from the cache or from their own input.
            if (report != null)
                report.Dispose();

            this.Page.Response.Buffer = true;
            this.Page.Response.ClearContent();
            this.Page.Response.StatusCode = 200;
            // Headers are cleared only when StiOptions.Web.ClearResponseHeaders is set;
            // ClearContent alone leaves them in place.
            if (StiOptions.Web.ClearResponseHeaders) this.Page.Response.ClearHeaders();

            if (cacheTimeout > 0)
            {
                Page.Response.Cache.SetExpires(System.DateTime.Now.AddMinutes(cacheTimeout));
                Page.Response.Cache.SetCacheability(HttpCacheability.Public);
            }
            else
            {
                Page.Response.Cache.SetExpires(DateTime.MinValue);
                Page.Response.Cache.SetCacheability(HttpCacheability.NoCache);
            }

            this.Page.Response.ContentEncoding = System.Text.Encoding.UTF8;
            // Content-Length is set from the byte count of the buffer, which is written as is.
            this.Page.Response.AddHeader("Content-Length", buffer.Length.ToString());
            this.Page.Response.ContentType = contentType;
            this.Page.Response.BinaryWrite(buffer);

            // Optional double garbage collection after writing, controlled by
            // DorlaRelViewerFxOptions.AllowGCCollect.
            if (DorlaRelViewerFxOptions.AllowGCCollect)
            {
                GC.Collect();
                GC.Collect();
            }

            // Flush runs only when StiOptions.Web.AllowUseResponseFlush is set; exceptions thrown
            // by Flush or End are caught here without action.
            try
            {
                if (StiOptions.Web.AllowUseResponseFlush) Page.Response.Flush();
                this.Page.Response.End();
            }
            catch { }
        }

        #region View
        /// <summary>
        /// Shows the viewer.
        /// </summary>
        public void View(StiReport viewReport)
        {
            // Writes a complete standalone HTML page and ends the response, so the rest of the
            // page is not rendered. Setting Report first caches the report under ReportGuid for
            // the callbacks the page will make, and a null report is replaced by an empty one.
            if (this.Page != null)
            {
                #region Prepare viewer
                if (viewReport == null) viewReport = new StiReport();
                this.Report = viewReport;

                Version version = System.Reflection.Assembly.GetAssembly (typeof(StiReport)).GetName().Version;

                // The embedded ViewerFx_AspNet.html template holds the markers replaced below.
                byte[] buffer = GetFile("ViewerFx_AspNet.html");
                string str = Encoding.UTF8.GetString(buffer);				

                // Markers receive the page URL, report key, Flash base URL and command base URL;
                // RegisterClientScripts computes the same values for the embedded-in-page mode.
                str = str.Replace("#MARKER_URL#", AppUrl);
                str = str.Replace("#MARKER_GUID#", ReportGuid);
                str = str.Replace("#MARKER_APP#", AppCacheUrl);
                str = str.Replace("#MARKER_KEY#", AppKeyUrl);

                string background = GetHtmlColor(Background);
				str = str.Replace("#MARKER_BG#", background);

				str = str.Replace("#MARKER_VERSION#", GetProductVersion());
                str = str.Replace("#MARKER_BUILD#", ((AppCacheUrl.IndexOf("?") < 0) ? "?v=" : "&v=") + 
                    version.Build.ToString());

                string wmode = WMode.ToString();
                if (this.Background == Color.Transparent && wmode == "window")
                {                    
                    wmode = "transparent";
                }
                str = str.Replace("#MARKER_WMODE#", wmode);

				string userScript = string.Empty;

				// UserScript not starting with <script, ignoring case, is wrapped in a script
				// element; otherwise it is inserted as given with a newline.
				if (!string.IsNullOrEmpty(UserScript))
				{
					if (!UserScript.ToLower().StartsWith("<script"))
					{
						userScript += String.Format("<script type=\"text/javascript\">\n{0}\n</script>\n", UserScript);
					}
					else
					{
						userScript += UserScript + "\n";
					}
				}

				str = str.Replace("#USERSCRIPT#", userScript);
				buffer = System.Text.Encoding.UTF8.GetBytes(str);
                #endregion

                // Sent as no-cache text/html; ResponseBuffer also disposes the report field.
                ResponseBuffer(buffer, "text/html");
            }
        }

        /// <summary>
        /// Shows the viewer.
        /// </summary>
        public void View()
        {
            // Uses the current Report, which may come from the cache or be a new empty report.
            View(this.Report);
        }
        #endregion

        #region OnPreRender & RenderContents

        /// <summary>
        /// Adds a script block to the page header at most once per request, using HttpContext.Items
        /// with a scriptblock_ prefix as the record; the page needs a server-side head, since
        /// Page.Header is used.
        /// </summary>
        private void RegisterClientScriptBlockIntoHeader(string key, string script)
        {
            if (HttpContext.Current.Items.Contains("scriptblock_" + key)) return;
            //add block to context
            HttpContext.Current.Items.Add("scriptblock_" + key, string.Empty);
            //place script block in page header
            int scriptResourceIndex = HttpContext.Current.Items["__ScriptResourceIndex"] as Int32? ?? 0;
            // Added as a LiteralControl, so the script text is emitted exactly as given.
            this.Page.Header.Controls.Add(new LiteralControl(script));
            HttpContext.Current.Items["__ScriptResourceIndex"] = scriptResourceIndex;
        }

        /// <summary>
        /// Inserts (sessionId) as a path segment just before the last segment of url.
        /// </summary>
        private string InsertSessionId(string url, string sessionId)
        {
            string[] arrUrl = url.Split('/');
            string str = string.Empty;

            int i = 0;
            foreach(string item in arrUrl)
            {
                i++;
                // Example: /app/Viewer.aspx splits into an empty string, app and Viewer.aspx; the
                // first two are rebuilt as /app/ and the last becomes (abc)/Viewer.aspx, giving
                // /app/(abc)/Viewer.aspx.
                if (i < arrUrl.Length) str = string.Format("{0}{1}/", str, item);
                else
                {
                    str = string.Format("{0}({1})/{2}", str, sessionId, item);
                }
            }

            return str;
        }

        /// <summary>
        /// Registers the swfobject loader, the embed script and any UserScript in the page header;
        /// the whole set is skipped when ClientScript already reports a block named
        /// ViewerFx_AspNet.js.
        /// </summary>
        private void RegisterClientScripts()
		{
            if (!this.Page.ClientScript.IsClientScriptBlockRegistered("ViewerFx_AspNet.js"))
            {
                string script;

                // swfobject.js is fetched through AppKeyUrl, so OnInit's resource branch serves it
                // from the assembly.
                script = string.Format("<script type=\"text/javascript\" src=\"{0}swfobject.js\"></script>\n", AppKeyUrl);
                RegisterClientScriptBlockIntoHeader("swfobject.js", script);

                #region Viewer script
                string wmode = WMode.ToString();

                if (this.Background == Color.Transparent && wmode == "window")
                {                    
                    wmode = "transparent";
                }
                
                Version version = Assembly.GetAssembly (typeof(StiReport)).GetName().Version;
                // Format template in which doubled braces are literal braces; {0} to {7} are the
                // command base URL, background colour, wmode, Flash base URL, version query,
                // callback URL, report key and product version.
                script = @"<script type=""text/javascript"">
   var swfVersionStr = ""10.0.0"";
   var xiSwfUrlStr = ""{0}playerProductInstall.swf"";
   var flashvars = {{}};
   var params = {{}};
   params.quality = ""high"";
   params.bgcolor = ""{1}"";
   params.allowscriptaccess = ""always"";
   params.allowfullscreen = ""true"";
   params.wmode = ""{2}"";
   var attributes = {{}};
   attributes.id = ""ViewerFx_AspNet"";
   attributes.name = ""ViewerFx_AspNet"";
   attributes.align = ""middle"";
   swfobject.embedSWF(""{3}ViewerFx_AspNet.swf{4}"", ""flashContent"", ""100%"", ""100%"",
                      swfVersionStr, xiSwfUrlStr, flashvars, params, attributes);
   swfobject.createCSS(""#flashContent"", ""display:block;text-align:left;"");
   
   function getCallbackUrl() {{ return ""{5}""; }}
   function getReportGuid() {{ return ""{6}""; }}
   function getVersion() {{ return ""{7}""; }}
   function changeTitle(newTitle) {{ window.document.title = newTitle; }}
   function printAsHtml(text) {{
       if (navigator.userAgent.indexOf(""Opera"") != -1)
       {{
           var operaWin = window.open(""about:blank"");
           operaWin.document.body.innerHTML = text;
           operaWin.opener.focus();
           operaWin.print();
           operaWin.close();
           operaWin = null;
       }}
       else
       {{
	        printFrame = document.getElementById(""printFrame"");
           if (printFrame == null)
           {{
               printFrame = document.createElement(""iframe"");
               printFrame.id = ""printFrame"";
               printFrame.name = ""printFrame"";
               printFrame.width = ""0px"";
               printFrame.height = ""0px"";
               printFrame.style.position = ""absolute"";
               printFrame.style.border = ""none"";
               document.body.appendChild(printFrame, document.body.firstChild);
           }}

           printFrame.contentWindow.document.open();
           printFrame.contentWindow.document.write(text);
           printFrame.contentWindow.document.close();
           printFrame.contentWindow.focus();
           printFrame.contentWindow.print();
       }}
   }}
</script>";

                // Example: with default settings the Flash URL becomes AppKeyUrl plus
                // ViewerFx_AspNet.swf&v= and the build number, which OnInit reads as the resource
                // name ViewerFx_AspNet.swf and serves as application/x-shockwave-flash.
                script = string.Format(script,
                    AppKeyUrl, GetHtmlColor(Background), wmode, AppCacheUrl,
                    ((AppCacheUrl.IndexOf("?") < 0) ? "?v=" : "&v=") + version.Build.ToString(), AppUrl, 
                    ReportGuid, GetProductVersion());
                #endregion

                RegisterClientScriptBlockIntoHeader("ViewerFx_AspNet.js", script);

                // UserScript gets its own header block, wrapped in a script element unless it
                // already starts with <script, ignoring case.
                if (!string.IsNullOrEmpty(UserScript))
                {
                    if (!UserScript.ToLower().StartsWith("<script"))
                    {
                        script = string.Format(@"<script type=""text/javascript"">
{0}
</script>
", UserScript);
                    }
                    else
                    {
                        script = UserScript + "\n";
                    }

                    RegisterClientScriptBlockIntoHeader("ViewerFx_UserScript.js", script);
                }
            }
        }

        /// <summary>
        /// Scripts are registered only at run time and only while the control is visible; the URLs
        /// they contain need Page.Request.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            if (!this.DesignMode && this.Visible)
            {
                RegisterClientScripts();
            }
        }

        /// <summary>
        /// In the designer, draws a framed placeholder table from images extracted to Temp; at run
        /// time, writes the flashContent div that swfobject replaces and the hidden printFrame
        /// iframe that printAsHtml writes into.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter output)
        {
            var viewerHtml = String.Empty;

            if (DesignMode)
            {
                viewerHtml += "<table width='100%' height='100%' cellspacing='0' cellpadding='0' border='0'>";

                string div1 = "<tr><td width='100%'><table width='100%' cellspacing='0' cellpadding='0' border='0'>";
                // Image sources here are local file paths returned by GetImageUrl, used only for
                // the design-time preview.
                div1 += "<td style='vertical-align: top; background: URL(" + GetImageUrl("fx_center_left.gif") + ");'>";
                div1 += "<img src='" + GetImageUrl("fx_top_left.gif") + "'/></td>";
                div1 += "<td width='100%' style='background: URL(" + GetImageUrl("fx_top_center.gif") + ");'></td>";
                div1 += "<td><img src='" + GetImageUrl("fx_top_right.gif") + "'/></td></table></td></tr>";

                string div2 = "<tr><td width='100%' height='100%'><table width='100%' height='100%' cellspacing='0' cellpadding='0' border='0'>";
                div2 += "<td width='100%' height='100%' style='background: URL(" + GetImageUrl("fx_center_left.gif") + ");'>";
                div2 += "<img src='" + GetImageUrl("fx_center_left.gif") + "'/></td>";
                div2 += "<td style='background: URL(" + GetImageUrl("fx_center_right.gif") + ");'>";
                div2 += "<img src='" + GetImageUrl("fx_center_right.gif") + "'/></td></table></td></tr>";

                string div3 = "<tr><td width='100%'><table width='100%' cellspacing='0' cellpadding='0' border='0'>";
                div3 += "<td><img src='" + GetImageUrl("fx_bottom_left.gif") + "'/></td>";
                div3 += "<td width='100%' style='background: URL(" + GetImageUrl("fx_bottom_center.gif") + ");'></td>";
                div3 += "<td><img src='" + GetImageUrl("fx_bottom_right.gif") + "'/></td></table></td></tr>";

                viewerHtml = viewerHtml + div1 + div2 + div3 + "</table>";
            }
            else if (this.Visible)
            {
                // The fallback image is requested through AppKeyUrl and served from the assembly
                // by OnInit with an image/gif content type.
                viewerHtml = @"
<div id=""flashContent"">
<p>To view this page ensure that Adobe Flash Player 10.2 or greater is installed.</p>
<a href=""http://www.adobe.com/go/getflashplayer""><img src=""" + AppKeyUrl +
 @"get_flash_player.gif"" alt=""Get Adobe Flash Player"" border=""0""/></a>
</div><iframe id=""printFrame"" name=""printFrame"" width=""0px"" height=""0px"" style=""position: absolute;""/>
";
            }

            output.Write(viewerHtml);
        }
        #endregion

        /// <summary>
        /// Example: Color.Orange (255, 165, 0) gives #FFA500; alpha is ignored, so
        /// Color.Transparent gives #FFFFFF.
        /// </summary>
        private string GetHtmlColor(Color color)
        {
            return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }

        #region Constructor
        /// <summary>
		/// Creates a new object of DorlaRelViewerFx type.
		/// </summary>
		public DorlaRelViewerFx()
		{
            // The image host is created with a reference to this control, and the default size is
            // 550 by 300 pixels.
            this.webImageHost = new DorlaRelImageHost(this);
            this.Width = Unit.Pixel(550);
            this.Height = Unit.Pixel(300);
		}
        #endregion
		#endregion
	}
}
