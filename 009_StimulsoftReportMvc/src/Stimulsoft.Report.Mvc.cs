/*
 * Turns viewer HTTP requests into ASP.NET MVC action results and renders the panel that starts the
 * client-side viewer. Each static action gets its request parameters from GetRequestParams, which
 * attaches the one static CacheHelper that every request and instance shares. ProcessRequestResult
 * dispatches on ComponentType and Action to the report, print, export, interaction and
 * viewer-event handlers. Each handler resolves the report (the argument, else the cached copy),
 * calls a web helper, and wraps the result with StiMvcActionResult.FromWebActionResult. When an
 * instance renders, CreateChildControls sizes the panel, builds the JSON options in
 * RenderJsonParameters (which uses GetRequestUrl for its URLs) and emits the script tags.
 */
namespace Stimulsoft.Report.Mvc
{
	/// <summary>
	/// As a Panel, the instance only renders markup; the static members serve the controller
	/// actions that answer the viewer's later requests.
	/// </summary>
	public class StiMvcViewer : System.Web.UI.WebControls.Panel
	{
		/// <summary>
		/// Entry point for a controller action; the request parameters come from the current
		/// request, with the shared cache helper attached.
		/// </summary>
		public static System.Web.Mvc.ActionResult GetReportResult(StiReport report)
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return GetReportResult(requestParams, report);
		}

		public static System.Web.Mvc.ActionResult GetReportResult(Stimulsoft.Report.Web.StiRequestParams requestParams, StiReport report)
		{
			// A null argument falls back to the report the cache helper holds for this request.
			report = report ?? GetReportObject(requestParams);
			if (report != null)
			{
				// The report gets a freshly generated key. MakeTheSameCache runs after the
				// reassignment because it needs both the old and the new key.
				string oldKey = report.Key;
				report.Key = Stimulsoft.Base.StiKeyHelper.GenerateKey();
				Stimulsoft.Data.Helpers.StiAppVariableHelper.MakeTheSameCache(oldKey, report.Key);
			}

			// Query parameters are applied before SaveReportInternal, so the cached copy that
			// later print, export and interaction requests read already includes them.
			Stimulsoft.Report.Web.StiReportHelper.ApplyQueryParameters(requestParams, report);
			Stimulsoft.Report.Web.DorlaRelActionResult result = null;
			try
			{
				// The save must come before ViewerResult; later calls to GetReportObject read the
				// report back through the same cache helper.
				requestParams.Cache.Helper.SaveReportInternal(requestParams, report);
				result = Stimulsoft.Report.Web.StiReportHelper.ViewerResult(requestParams, report);
			}
			catch (Stimulsoft.Base.Serializing.StiDashboardNotSupportedException ex)
			{
				System.Console.Write(Stimulsoft.Report.Web.DorlaRelActionResult.GetErrorMessageText(ex));
				result = Stimulsoft.Report.Web.DorlaRelActionResult.DashboardNotSupportedResult(requestParams);
			}
			catch (System.Exception ex)
			{
				// Any other failure becomes an error result carrying the message text, so the
				// exception never reaches the MVC pipeline.
				result = Stimulsoft.Report.Web.DorlaRelActionResult.ErrorResult(requestParams, Stimulsoft.Report.Web.DorlaRelActionResult.GetErrorMessageText(ex));
			}
			return StiMvcActionResult.FromWebActionResult(result);
		}

		/// <summary>
		/// Every PrintReportResult overload funnels into the three-argument version, passing null
		/// for whatever was omitted; the nulls are resolved there.
		/// </summary>
		public static System.Web.Mvc.ActionResult PrintReportResult()
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return PrintReportResult(requestParams, null, null);
		}

		public static System.Web.Mvc.ActionResult PrintReportResult(StiReport report)
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return PrintReportResult(requestParams, report, null);
		}

		public static System.Web.Mvc.ActionResult PrintReportResult(Stimulsoft.Report.Export.StiExportSettings settings)
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return PrintReportResult(requestParams, null, settings);
		}

		public static System.Web.Mvc.ActionResult PrintReportResult(StiReport report, Stimulsoft.Report.Export.StiExportSettings settings)
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return PrintReportResult(requestParams, report, settings);
		}

		public static System.Web.Mvc.ActionResult PrintReportResult(Stimulsoft.Report.Web.StiRequestParams requestParams)
		{
			return PrintReportResult(requestParams, null, null);
		}

        public static System.Web.Mvc.ActionResult PrintReportResult(Stimulsoft.Report.Web.StiRequestParams requestParams, StiReport report)
		{
			return PrintReportResult(requestParams, report, null);
		}

        public static System.Web.Mvc.ActionResult PrintReportResult(Stimulsoft.Report.Web.StiRequestParams requestParams, Stimulsoft.Report.Export.StiExportSettings settings)
		{
			return PrintReportResult(requestParams, null, settings);
		}

        /// <summary>
        /// The report is resolved first because GetExportSettings takes the report when it builds
        /// settings from the request. Settings supplied by the caller are used as given.
        /// </summary>
        public static System.Web.Mvc.ActionResult PrintReportResult(Stimulsoft.Report.Web.StiRequestParams requestParams, StiReport report, Stimulsoft.Report.Export.StiExportSettings settings)
		{
            // Get report object   
			report = report ?? GetReportObject(requestParams);

			// Get export settings
			settings = settings ?? Stimulsoft.Report.Web.StiExportsHelper.GetExportSettings(requestParams, report);

			// Print report
			Stimulsoft.Report.Web.DorlaRelActionResult result = Stimulsoft.Report.Web.StiExportsHelper.PrintReportResult(requestParams, report, settings);
			return StiMvcActionResult.FromWebActionResult(result);
		}

		/// <summary>
		/// The ExportReportResult overloads mirror the print ones and end in the three-argument
		/// version with nulls for omitted values.
		/// </summary>
		public static System.Web.Mvc.ActionResult ExportReportResult()
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return ExportReportResult(requestParams, null, null);
		}

		public static System.Web.Mvc.ActionResult ExportReportResult(StiReport report)
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return ExportReportResult(requestParams, report, null);
		}

		public static System.Web.Mvc.ActionResult ExportReportResult(Stimulsoft.Report.Export.StiExportSettings settings)
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return ExportReportResult(requestParams, null, settings);
		}

		public static System.Web.Mvc.ActionResult ExportReportResult(StiReport report, Stimulsoft.Report.Export.StiExportSettings settings)
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return ExportReportResult(requestParams, report, settings);
		}

		public static System.Web.Mvc.ActionResult ExportReportResult(Stimulsoft.Report.Web.StiRequestParams requestParams)
		{
			return ExportReportResult(requestParams, null, null);
		}

        public static System.Web.Mvc.ActionResult ExportReportResult(Stimulsoft.Report.Web.StiRequestParams requestParams, StiReport report)
		{
			return ExportReportResult(requestParams, report, null);
		}

        public static System.Web.Mvc.ActionResult ExportReportResult(Stimulsoft.Report.Web.StiRequestParams requestParams, Stimulsoft.Report.Export.StiExportSettings settings)
		{
			return ExportReportResult(requestParams, null, settings);
		}


        /// <summary>
        /// Handles both the ExportReport and ExportDashboard actions that ProcessRequestResult
        /// routes here.
        /// </summary>
        public static System.Web.Mvc.ActionResult ExportReportResult(Stimulsoft.Report.Web.StiRequestParams requestParams, StiReport report, Stimulsoft.Report.Export.StiExportSettings settings)
		{
            // Get report object
			report = report ?? GetReportObject(requestParams);

			// Starts as null and is assigned on both branches below before it is wrapped.
			Stimulsoft.Report.Web.DorlaRelActionResult result = null;
			// Export report
			if (requestParams.Action == Stimulsoft.Report.Web.StiAction.ExportDashboard)
			{
				// Export Dashboard
				Stimulsoft.Report.Dashboard.Export.IStiDashboardExportSettings dashboardExportSettings = Stimulsoft.Report.Web.StiExportsHelper.GetDashboardExportSettings(requestParams, report);
				// On the dashboard branch, settings come only from the request through
				// GetDashboardExportSettings, and the settings argument is not used.
				result = Stimulsoft.Report.Web.StiExportsHelper.ExportDashboardResult(requestParams, report, dashboardExportSettings);
			}
			else
			{
				// Export report
				settings = settings ?? Stimulsoft.Report.Web.StiExportsHelper.GetExportSettings(requestParams, report);
				// For ordinary reports, settings supplied by the caller take precedence over those
				// decoded from the request.
				result = Stimulsoft.Report.Web.StiExportsHelper.ExportReportResult(requestParams, report, settings);
			}
			return StiMvcActionResult.FromWebActionResult(result);
		}

		/// <summary>
		/// The EmailReportResult overloads end in the five-argument version; every path without an
		/// explicit flag passes preventDefault as false.
		/// </summary>
		public static System.Web.Mvc.ActionResult EmailReportResult(Stimulsoft.Report.Web.StiEmailOptions options)
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return EmailReportResult(requestParams, null, options, null);
		}

		public static System.Web.Mvc.ActionResult EmailReportResult(Stimulsoft.Report.Web.StiEmailOptions options, Stimulsoft.Report.Export.StiExportSettings settings)
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return EmailReportResult(requestParams, null, options, settings);
		}

		public static System.Web.Mvc.ActionResult EmailReportResult(StiReport report, Stimulsoft.Report.Web.StiEmailOptions options)
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return EmailReportResult(requestParams, report, options, null);
		}

		public static System.Web.Mvc.ActionResult EmailReportResult(StiReport report, Stimulsoft.Report.Web.StiEmailOptions options, Stimulsoft.Report.Export.StiExportSettings settings)
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return EmailReportResult(requestParams, report, options, settings);
		}

		public static System.Web.Mvc.ActionResult EmailReportResult(Stimulsoft.Report.Web.StiRequestParams requestParams, Stimulsoft.Report.Web.StiEmailOptions options)
		{
			return EmailReportResult(requestParams, null, options, null);
		}

		public static System.Web.Mvc.ActionResult EmailReportResult(Stimulsoft.Report.Web.StiRequestParams requestParams, StiReport report, Stimulsoft.Report.Web.StiEmailOptions options, Stimulsoft.Report.Export.StiExportSettings settings)
		{
			return EmailReportResult(requestParams, report, options, settings, false);
		}

        /// <summary>
        /// The report and settings are resolved in the same order as in printing. preventDefault is
        /// handed unchanged to StiExportsHelper.EmailReportResult.
        /// </summary>
        public static System.Web.Mvc.ActionResult EmailReportResult(Stimulsoft.Report.Web.StiRequestParams requestParams, StiReport report, Stimulsoft.Report.Web.StiEmailOptions options, Stimulsoft.Report.Export.StiExportSettings settings, bool preventDefault)
		{
            // Get report object
			report = report ?? GetReportObject(requestParams);

			settings = settings ?? Stimulsoft.Report.Web.StiExportsHelper.GetExportSettings(requestParams, report);

			Stimulsoft.Report.Web.DorlaRelActionResult result = Stimulsoft.Report.Web.StiExportsHelper.EmailReportResult(requestParams, report, settings, options, preventDefault);
			return StiMvcActionResult.FromWebActionResult(result);
		}

		/// <summary>
		/// The InteractionResult overloads resolve request parameters and pass null for an omitted
		/// report.
		/// </summary>
		public static System.Web.Mvc.ActionResult InteractionResult()
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return InteractionResult(requestParams, null);
		}

		public static System.Web.Mvc.ActionResult InteractionResult(StiReport report)
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return InteractionResult(requestParams, report);
		}

		public static System.Web.Mvc.ActionResult InteractionResult(Stimulsoft.Report.Web.StiRequestParams requestParams)
		{
			return InteractionResult(requestParams, null);
		}

        public static System.Web.Mvc.ActionResult InteractionResult(Stimulsoft.Report.Web.StiRequestParams requestParams, StiReport report)
		{
            // Get report object
			report = report ?? GetReportObject(requestParams);

			// Interactions such as drill-down, sorting, parameter changes and dictionary edits are
			// all handled by StiReportHelper.InteractionResult on the resolved report.
			Stimulsoft.Report.Web.DorlaRelActionResult result = Stimulsoft.Report.Web.StiReportHelper.InteractionResult(requestParams, report);
			return StiMvcActionResult.FromWebActionResult(result);
		}


		/// <summary>
		/// The ViewerEventResult overloads all lead to the two-argument version below.
		/// </summary>
		public static System.Web.Mvc.ActionResult ViewerEventResult()
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return ViewerEventResult(requestParams, null);
		}

		public static System.Web.Mvc.ActionResult ViewerEventResult(StiReport report)
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return ViewerEventResult(requestParams, report);
		}

		public static System.Web.Mvc.ActionResult ViewerEventResult(Stimulsoft.Report.Web.StiRequestParams requestParams)
		{
			return ViewerEventResult(requestParams, null);
		}

        /// <summary>
        /// Only Viewer requests are handled here; anything else goes to ProcessRequestResult. The
        /// two methods call each other without looping. ProcessRequestResult sends only the five
        /// actions listed below back here, and the default case sends all other actions there. For
        /// a non-Viewer component, ProcessRequestResult returns either scripts or an empty result.
        /// </summary>
        public static System.Web.Mvc.ActionResult ViewerEventResult(Stimulsoft.Report.Web.StiRequestParams requestParams, StiReport report)
		{
			if (requestParams.ComponentType == Stimulsoft.Report.Web.StiComponentType.Viewer)
			{
				Stimulsoft.Report.Web.DorlaRelActionResult result = null;
				switch (requestParams.Action)
				{
					case Stimulsoft.Report.Web.StiAction.GetResource:
						result = Stimulsoft.Report.Web.StiViewerResourcesHelper.Get(requestParams);
						// The resource bytes, content type and file name are passed straight into
						// a new StiMvcActionResult instead of going through FromWebActionResult.
						return new StiMvcActionResult(result.Data, result.ContentType, result.FileName, false, true);

					case Stimulsoft.Report.Web.StiAction.OpenReport:
						// A report passed in by the caller has its cache cleaned before a new
						// report is opened from the request.
						if (report != null) Stimulsoft.Report.StiCacheCleaner.Clean(report);
						result = Stimulsoft.Report.Web.StiReportHelper.OpenReportResult(requestParams);
						return StiMvcActionResult.FromWebActionResult(result);

					case Stimulsoft.Report.Web.StiAction.GetImage:
						// The object cache is refreshed with a null report and nothing is returned
						// to the client.
						requestParams.Cache.Helper.UpdateObjectCacheInternal(requestParams, null);
						return StiMvcActionResult.EmptyResult();

					case Stimulsoft.Report.Web.StiAction.RemoveCachedReport:
						// Drops the viewer's cached entries for this request; the response body is
						// empty.
						requestParams.Cache.Helper.RemoveViewerCachesInternal(requestParams);
						return StiMvcActionResult.EmptyResult();

					case Stimulsoft.Report.Web.StiAction.ReportResource:
						// Only this case needs the report, so it is fetched from the cache just
						// here when none was supplied.
						report = report ?? GetReportObject(requestParams);
						result = Stimulsoft.Report.Web.StiReportHelper.ReportResourceResult(requestParams, report);
						return StiMvcActionResult.FromWebActionResult(result);

					default:
						return ProcessRequestResult(requestParams, report);
				}
			}
			else
			{
				return ProcessRequestResult(requestParams, report);
			}
		}

		/// <summary>
		/// The overloads without options use a default StiMvcViewerOptions. useAbsoluteUrl is false
		/// unless the four-argument form is called.
		/// </summary>
		public static System.Web.Mvc.ActionResult GetScriptsResult()
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			StiMvcViewerOptions options = new StiMvcViewerOptions();
			return GetScriptsResult(requestParams, options);
		}

		public static System.Web.Mvc.ActionResult GetScriptsResult(StiMvcViewerOptions options)
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return GetScriptsResult(requestParams, options);
		}

		public static System.Web.Mvc.ActionResult GetScriptsResult(Stimulsoft.Report.Web.StiRequestParams requestParams)
		{
			StiMvcViewerOptions options = new StiMvcViewerOptions();
			return GetScriptsResult(requestParams, options, false);
		}

        /// <summary>
        /// Writes to the passed request parameters, turning them into a viewer GetResource request
        /// for "scripts" with the client included. The caller's object stays changed after the
        /// call.
        /// </summary>
        public static System.Web.Mvc.ActionResult GetScriptsResult(Stimulsoft.Report.Web.StiRequestParams requestParams, StiMvcViewerOptions options, bool useAbsoluteUrl = false)
		{
			requestParams.ComponentType = Stimulsoft.Report.Web.StiComponentType.Viewer;
			requestParams.Action = Stimulsoft.Report.Web.StiAction.GetResource;
			requestParams.Resource = "scripts";
			requestParams.Scripts.IncludeClient = true;
			requestParams.Localization = options.Localization;
			var scriptResult = Stimulsoft.Report.Web.StiViewerResourcesHelper.Get(requestParams);

			// The script bytes are decoded as UTF-8 so the configuration assignments can be
			// appended as text.
			string scriptText = System.Text.Encoding.UTF8.GetString(scriptResult.Data);

			// Options are serialized with camelCase property names and enums written as names,
			// which is the shape the client-side options expect.
			string optionsText = Newtonsoft.Json.JsonConvert.SerializeObject(
				options,
				Newtonsoft.Json.Formatting.None,
				new Newtonsoft.Json.JsonSerializerSettings
				{
					ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
					Converters = { new Newtonsoft.Json.Converters.StringEnumConverter() }
				}
			);

			// The default export settings use only the enum converter, so their property names
			// keep their original casing.
			string defaultExportSettingsText = Newtonsoft.Json.JsonConvert.SerializeObject(
				Stimulsoft.Report.Web.StiExportsHelper.GetDefaultExportSettings(options.Exports.DefaultSettings),
				Newtonsoft.Json.Formatting.None,
				new Newtonsoft.Json.JsonConverter[] { new Newtonsoft.Json.Converters.StringEnumConverter() }
			);
			var parameters = new System.Collections.Hashtable();
			parameters["shortProductVersion"] = Stimulsoft.Report.Web.StiVersionHelper.AssemblyVersion;
			parameters["productVersion"] = Stimulsoft.Report.Web.StiVersionHelper.ProductVersion.Trim();
			parameters["clientCompatible"] = true;
			parameters["frameworkType"] = "ASP.NET MVC";
			parameters["requestUrl"] = !useAbsoluteUrl ? requestParams.HttpContext.Request.Url.LocalPath : requestParams.HttpContext.Request.Url.AbsoluteUri;
			parameters["requestAbsoluteUrl"] = requestParams.HttpContext.Request.Url.AbsoluteUri;
			parameters["isAngular"] = useAbsoluteUrl;

			var parametersText = Newtonsoft.Json.JsonConvert.SerializeObject(parameters, Newtonsoft.Json.Formatting.None);

			// The result is the script text followed by three statements that assign
			// defaultOptions, defaultExportSettings and parameters on Stimulsoft.Viewer.
			string scriptsText = scriptText
				+ "\r\nStimulsoft.Viewer.defaultOptions = " + optionsText
				+ ";\r\nStimulsoft.Viewer.defaultExportSettings = " + defaultExportSettingsText
				+ ";\r\nStimulsoft.Viewer.parameters = " + parametersText + ";";

			// The combined text is re-encoded as UTF-8 and keeps the content type and file name of
			// the original resource.
			byte[] scriptBytes = System.Text.Encoding.UTF8.GetBytes(scriptsText);
			return new StiMvcActionResult(scriptBytes, scriptResult.ContentType, scriptResult.FileName, false, true);
		}

		public static System.Web.Mvc.ActionResult ProcessRequestResult()
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return ProcessRequestResult(requestParams, null);
		}

		public static System.Web.Mvc.ActionResult ProcessRequestResult(Stimulsoft.Report.Web.StiRequestParams requestParams)
		{
			return ProcessRequestResult(requestParams, null);
		}

        /// <summary>
        /// Central dispatcher, suited to a single catch-all controller action.
        /// </summary>
        public static System.Web.Mvc.ActionResult ProcessRequestResult(Stimulsoft.Report.Web.StiRequestParams requestParams, StiReport report)
		{
			// A plain GET with no viewer action, such as a browser loading the endpoint URL, is
			// answered with the script bundle.
			if (requestParams.Action == Stimulsoft.Report.Web.StiAction.None &&
				requestParams.HttpMethod == "GET")
				return GetScriptsResult(requestParams);

			// Requests that are not Viewer requests, or that carry no action, fall through to an
			// empty result.
			if (requestParams.ComponentType == Stimulsoft.Report.Web.StiComponentType.Viewer &&
				requestParams.Action != Stimulsoft.Report.Web.StiAction.None)
            {
                switch (requestParams.Action)
                {
                    case Stimulsoft.Report.Web.StiAction.GetResource:
                    case Stimulsoft.Report.Web.StiAction.OpenReport:
                    case Stimulsoft.Report.Web.StiAction.GetImage:
                    case Stimulsoft.Report.Web.StiAction.ReportResource:
                    case Stimulsoft.Report.Web.StiAction.RemoveCachedReport:
                        return ViewerEventResult(requestParams, report);

                    case Stimulsoft.Report.Web.StiAction.GetReport:
                        return GetReportResult(requestParams, report);

                    case Stimulsoft.Report.Web.StiAction.PrintReport:
                        return PrintReportResult(requestParams, report);

                    case Stimulsoft.Report.Web.StiAction.ExportReport:
                    case Stimulsoft.Report.Web.StiAction.ExportDashboard:
                        return ExportReportResult(requestParams, report);

                    case Stimulsoft.Report.Web.StiAction.Interaction:
                        // For dashboards the report cache is cleaned before each interaction,
                        // unless UseDashboardCacheOnTabSwitch is set in the request's cache
                        // settings.
                        if (requestParams.Viewer.ReportType == Stimulsoft.Report.Web.StiReportType.Dashboard && !requestParams.Cache.UseDashboardCacheOnTabSwitch)
                        {
                            Stimulsoft.Report.StiCacheCleaner.Clean(report);
                        }
                        return InteractionResult(requestParams, report);

                    case Stimulsoft.Report.Web.StiAction.CreateVariable:
                    case Stimulsoft.Report.Web.StiAction.ModifyVariable:
                    case Stimulsoft.Report.Web.StiAction.RenameVariable:
                    case Stimulsoft.Report.Web.StiAction.RemoveVariable:
                    case Stimulsoft.Report.Web.StiAction.ChangeVariableValue:
                    case Stimulsoft.Report.Web.StiAction.GetDictionaryVariables:
                    case Stimulsoft.Report.Web.StiAction.GetDictionaryMasterDetailRelations:
                    case Stimulsoft.Report.Web.StiAction.GetDictionaryConnectionTables:
                    case Stimulsoft.Report.Web.StiAction.GetDictionaryTableDetailInfo:
                    case Stimulsoft.Report.Web.StiAction.GetDictionaryDataSource:
                    case Stimulsoft.Report.Web.StiAction.GetDictionaryDataSourceData:
                    case Stimulsoft.Report.Web.StiAction.ShowDrillDownPage:
                    case Stimulsoft.Report.Web.StiAction.BookmarkNavigate:
                    case Stimulsoft.Report.Web.StiAction.ChangeParameterValue:
                    case Stimulsoft.Report.Web.StiAction.ClearParameterValue:
                    case Stimulsoft.Report.Web.StiAction.SortDataBandByColumn:
                        return InteractionResult(requestParams, report);

                    default:
                        // Unlisted actions render the viewer result directly. Unlike
                        // GetReportResult, they neither re-key the report nor save it back to the
                        // cache.
                        report = report ?? GetReportObject(requestParams);
                        var result = Stimulsoft.Report.Web.StiReportHelper.ViewerResult(requestParams, report);
                        return StiMvcActionResult.FromWebActionResult(result);
                }
			}

			return StiMvcActionResult.EmptyResult();
		}

		/// <summary>
		/// The getter creates a default StiCacheHelper on first use. Because the field is static, a
		/// helper assigned here replaces the one every later GetRequestParams attaches, for all
		/// requests. Assigning null makes the next read create a default again.
		/// </summary>
		public static Stimulsoft.Report.Web.StiCacheHelper CacheHelper
		{
			get 
			{
				if (cacheHelper == null)
					cacheHelper = new Stimulsoft.Report.Web.StiCacheHelper();

				return cacheHelper;
			}
			set
			{
				cacheHelper = value;
			}
		}

		/// <summary>
		/// Generated once per viewer instance on first read and sent to the client as clientGuid.
		/// </summary>
		internal string ClientGuid
		{
			get 
			{
				if (clientGuid == null)
					clientGuid = Stimulsoft.Base.StiGuidUtils.NewGuid();

				return clientGuid;
			}
			set
			{
				clientGuid = value;
			}
		}

		/// <summary>
		/// In designer mode, CreateChildControls emits only a parameters variable and no viewer
		/// constructor. RenderJsonParameters then turns off AllowAutoUpdateCache, omits the font
		/// data and adds a scriptsUrl.
		/// </summary>
		internal bool ReportDesignerMode
		{
			get 
			{
				return reportDesignerMode;
			}
			set
			{
				reportDesignerMode = value;
			}
		}

		internal static string GetRequestUrl(System.Web.Mvc.HtmlHelper htmlHelper, string template, string controller, bool useRelativeUrls, bool passQueryParameters, int portNumber)
		{
			if (System.Web.HttpContext.Current == null) return null;
			if (htmlHelper == null && !string.IsNullOrEmpty(controller)) return controller;

			string url = string.Empty;

			System.Web.HttpRequest webRequest = System.Web.HttpContext.Current.Request;
			System.Uri requestUri;
			System.UriBuilder builder;
			if (!useRelativeUrls)
			{
				requestUri = webRequest.Url;

				builder = new System.UriBuilder(requestUri);

				if (webRequest.Headers != null && webRequest.Headers.Count > 0)
				{
					if (!string.IsNullOrEmpty(webRequest.Headers["Host"]))
					{
						// A Host header such as "host:8443" splits into host "host" and port 8443.
						// An empty host part keeps the host from the request URL, and a port that
						// does not parse is ignored.
						string[] headerValues = webRequest.Headers["Host"].Split(':');
						builder.Host = !string.IsNullOrEmpty(headerValues[0]) ? headerValues[0] : builder.Host;
						int port;
						if (headerValues.Length > 1 && int.TryParse(headerValues[1], out port))
							builder.Port = port;
					}

					// The scheme becomes https when a proxy reports X-Forwarded-Proto "https" or
					// when the connection itself is secure.
					bool isHttpsForwarded = string.Equals(webRequest.Headers["X-Forwarded-Proto"], "https");
					bool isHttpsNative = webRequest.IsSecureConnection;
					if (isHttpsForwarded || isHttpsNative) builder.Scheme = "https";

					int forwardedPort;
					// A positive X-Forwarded-Port overrides any port taken from the Host header.
					if (int.TryParse(webRequest.Headers["X-Forwarded-Port"], out forwardedPort) && forwardedPort > 0)
						builder.Port = forwardedPort;
				}

				// A nonzero portNumber wins over every header. Negative values are clamped to -1,
				// which UriBuilder treats as the scheme's default port, so -5 yields a URL with no
				// explicit port.
				if (portNumber != 0)
					builder.Port = System.Math.Max(-1, portNumber);

				url = builder.Uri.GetLeftPart(System.UriPartial.Authority);
			}

			// Adds the application's virtual path, such as "/" or "/app".
			url += htmlHelper.ViewContext.HttpContext.Request.ApplicationPath;

			if (!string.IsNullOrEmpty(template))
			{
				// Replace controller from template
				if (template.IndexOf("{controller}") >= 0)
				{
					// Without an explicit controller, the current route's controller value fills
					// the placeholder. When neither exists, "{controller}" stays in the template.
					if (string.IsNullOrEmpty(controller)) controller = htmlHelper.ViewContext.RouteData.Values["controller"] as string;
					if (!string.IsNullOrEmpty(controller))
						template = template.Replace("{controller}", controller);
				}

				// Add 'action' to template
				if (template.IndexOf("{action}") < 0)
					template += template.EndsWith("/") ? "{action}/" : "/{action}";

				if (!useRelativeUrls &&
					!template.StartsWith("http://") && !template.StartsWith("https://"))
				{
					if (!url.EndsWith("/"))
                        url += "/";

					while (template.StartsWith("/"))
						template = template.Substring(1);

					template = url + template;
				}

				// In relative mode the template replaces the application path completely.
				url = template;
			}
			else
			{
				// Generate url from routs
				string[] parts = ((System.Web.Routing.Route)htmlHelper.ViewContext.RouteData.Route).Url.Split('/');
				foreach (string part in parts)
				{
					if (!url.EndsWith("/")) url += "/";

					string key = GetRouteParameterName(part);
					// The controller argument is used only when given; otherwise "controller" is
					// handled by the route-value branch like any other key.
					if (key == "controller" && !string.IsNullOrEmpty(controller))
					{
						url += part.Replace("{controller}", controller);
					}
					else if (key == "action")
					{
						url += part;
					}
					else if (key != null)
					{
						object val = htmlHelper.ViewContext.RouteData.Values[key];
						if (val != null)
							url += part.Replace("{" + key + "}", val.ToString());
					}
					else if (part != null)
					{
						// Literal segments without braces are copied unchanged.
						url += part;
					}
				}
			}

			while (url.EndsWith("/")) url = url.Substring(0, url.Length - 1);

			// Appends the current request's query string, if any, after the trailing slashes have
			// been trimmed.
			if (passQueryParameters)
			{
				var queryParams = htmlHelper.ViewContext.HttpContext.Request.QueryString.ToString();
				if (!string.IsNullOrEmpty(queryParams))
					url += "?" + queryParams;
			}

			return url;
		}

		/// <summary>
		/// Returns the text between the first "{" and the first "}": "{id}" gives "id", "x{id}y"
		/// gives "id", and "abc" or an empty part gives null.
		/// </summary>
		private static string GetRouteParameterName(string part)
		{
			if (string.IsNullOrEmpty(part)) return null;
			if (part.IndexOf("{") < 0 || part.IndexOf("}") < 0) return null;

			return part.Substring(part.IndexOf("{") + 1, part.IndexOf("}") - part.IndexOf("{") - 1);
		}


		/// <summary>
		/// Sets the process-wide IsWeb option on every construction. The helper and options are
		/// kept for rendering, and the viewer id becomes the control ID used in the generated
		/// script names.
		/// </summary>
		public StiMvcViewer(System.Web.Mvc.HtmlHelper htmlHelper, string viewerId, StiMvcViewerOptions options)
		{
			Stimulsoft.Report.StiOptions.Configuration.IsWeb = true;

			this.htmlHelper = htmlHelper;
			this.ID = viewerId;
			this.options = options;
		}

		/// <summary>
		/// Attaching CacheHelper here makes every handler in this class, and every helper it calls,
		/// use the same cache implementation.
		/// </summary>
		public static Stimulsoft.Report.Web.StiRequestParams GetRequestParams()
		{
			var requestParams = Stimulsoft.Report.Web.StiRequestParamsHelper.Get();
			requestParams.Cache.Helper = CacheHelper;
			return requestParams;
		}

		public static System.Collections.Specialized.NameValueCollection GetFormValues()
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return GetFormValues(requestParams);
		}

		public static System.Collections.Specialized.NameValueCollection GetFormValues(Stimulsoft.Report.Web.StiRequestParams requestParams)
		{
			return requestParams.FormValues;
		}

		public static System.Web.Routing.RouteValueDictionary GetRouteValues()
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return GetRouteValues(requestParams);
		}

		/// <summary>
		/// Copies the request's routes into a new dictionary; it is empty when Routes is null.
		/// </summary>
		public static System.Web.Routing.RouteValueDictionary GetRouteValues(Stimulsoft.Report.Web.StiRequestParams requestParams)
		{
			var routeValues = new System.Web.Routing.RouteValueDictionary();
			if (requestParams.Routes != null) {
                foreach (string key in requestParams.Routes.Keys) {
                    routeValues.Add(key, requestParams.Routes[key]);
                }
            }
            return routeValues;
        }

		public static StiReport GetReportObject()
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return GetReportObject(requestParams);
		}

		/// <summary>
		/// Reads the report the cache helper stored for this request, for example through
		/// SaveReportInternal in GetReportResult.
		/// </summary>
		public static StiReport GetReportObject(Stimulsoft.Report.Web.StiRequestParams requestParams)
		{
			return requestParams.Cache.Helper.GetReportInternal(requestParams);
		}

		public static Stimulsoft.Report.Export.StiExportSettings GetExportSettings()
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return GetExportSettings(requestParams);
		}

		/// <summary>
		/// Settings are decoded from the request alone, with no report.
		/// </summary>
		public static Stimulsoft.Report.Export.StiExportSettings GetExportSettings(Stimulsoft.Report.Web.StiRequestParams requestParams)
		{
			return Stimulsoft.Report.Web.StiExportsHelper.GetExportSettings(requestParams, null);
		}

		public static Stimulsoft.Report.Dashboard.Export.IStiDashboardExportSettings GetDashboardExportSettings(Stimulsoft.Report.Web.StiRequestParams requestParams)
		{
			return Stimulsoft.Report.Web.StiExportsHelper.GetDashboardExportSettings(requestParams, null);
		}

		public static Stimulsoft.Report.Web.StiEmailOptions GetEmailOptions()
		{
			Stimulsoft.Report.Web.StiRequestParams requestParams = GetRequestParams();
			return GetEmailOptions(requestParams);
		}

		public static Stimulsoft.Report.Web.StiEmailOptions GetEmailOptions(Stimulsoft.Report.Web.StiRequestParams requestParams)
		{
			// Email options come from the request through DorlaRelViewer.GetEmailOptions.
			return Stimulsoft.Report.Web.DorlaRelViewer.GetEmailOptions(requestParams);
		}


		/// <summary>
		/// These obsolete overloads ignore the httpContext and isDrillDownReport arguments and
		/// delegate to the parameterless current-request versions.
		/// </summary>
		[
		System.Obsolete("This method is obsolete. It will be removed in next versions. Please use the GetReportObject() method instead."),
		System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)
		]
		public static StiReport GetReportObject(System.Web.HttpContextBase httpContext)
		{
			return GetReportObject();
		}

		[
		System.Obsolete("This method is obsolete. It will be removed in next versions. Please use the GetReportObject() method instead."),
		System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)
		]
		public static StiReport GetReportObject(System.Web.HttpContextBase httpContext, bool isDrillDownReport)
		{
			return GetReportObject();
		}

		[
		System.Obsolete("This method is obsolete. It will be removed in next versions. Please use the GetRouteValues() method instead."),
		System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)
		]
		public static System.Web.Routing.RouteValueDictionary GetRouteValues(System.Web.HttpContextBase httpContext)
		{
			return GetRouteValues();
		}

		[
		System.Obsolete("This method is obsolete. It will be removed in next versions. Please use the GetFormValues() method instead."),
		System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)
		]
		public static System.Collections.Specialized.NameValueCollection GetFormValues(System.Web.HttpContextBase httpContext)
		{
			return GetFormValues();
		}

		[
		System.Obsolete("This method is obsolete. It will be removed in next versions. Please use the GetRequestParams() method instead."),
		System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)
		]
		public static Stimulsoft.Report.Web.StiRequestParams GetViewerParameters()
		{
			return GetRequestParams();
		}

		[
		System.Obsolete("This method is obsolete. It will be removed in next versions. Please use the GetRequestParams() method instead."),
		System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)
		]
		public static Stimulsoft.Report.Web.StiRequestParams GetViewerParameters(System.Web.HttpContextBase httpContext)
		{
			return GetRequestParams();
		}


		/// <summary>
		/// Builds the child controls right before rendering, so the main panel and scripts exist
		/// when the control is rendered directly from a view.
		/// </summary>
		protected override void Render(System.Web.UI.HtmlTextWriter writer)
		{
			CreateChildControls();
			base.Render(writer);
		}


		/// <summary>
		/// Returns a JavaScript object literal with options, defaultExportSettings and, in designer
		/// mode, scriptsUrl. It relies on Height already being set by CreateChildControls.
		/// </summary>
		private string RenderJsonParameters()
		{
			var routeValues = new System.Collections.Hashtable();
			if (htmlHelper?.ViewContext != null)
			{
				// Copies the current route values so the client can send them back with its
				// requests.
				foreach (string key in htmlHelper.ViewContext.RouteData.Values.Keys)
				{
					routeValues[key] = htmlHelper.ViewContext.RouteData.Values[key];
				}
			}

			System.Collections.Hashtable formValues = new System.Collections.Hashtable();
			// Posted form values are included only when PassFormValues is enabled.
			if (options.Server.PassFormValues)
			{
				foreach (string key in htmlHelper.ViewContext.HttpContext.Request.Form.Keys)
				{
					formValues[key] = htmlHelper.ViewContext.HttpContext.Request.Form[key];
				}
			}

			// The license user name is normalized: zeros become "o", ones become "l", and the
			// result is lowercased. If it contains the string decrypted from a fixed value, the
			// license key is cleared before any license fields below are computed.
			string licenseUserName = Stimulsoft.Base.StiLicense.LicenseKey?.UserName?.Replace('0', 'o')?.Replace('1', 'l')?.ToLowerInvariant();
			if (licenseUserName?.Contains(Stimulsoft.Base.StiEncryption.Decrypt("ug8bu0AIVknh", "Stimulsoft")) == true)
				Stimulsoft.Base.StiLicense.SetNewLicenseKey(null, false);

			// Each license-conductor check that returns true also clears the license key.
			if (Stimulsoft.Base.Licences.StiLicenseConductor.ValidateHarmonyPatches())
				Stimulsoft.Base.StiLicense.SetNewLicenseKey(null, false);

            if (Stimulsoft.Base.Licences.StiLicenseConductor.ValidateWrongLicenseKey())
                Stimulsoft.Base.StiLicense.SetNewLicenseKey(null, false);

			// Writes to the shared options object, so the change stays after rendering.
			if (ReportDesignerMode) options.Server.AllowAutoUpdateCache = false;

			var jsonObject = new System.Collections.Hashtable();
			jsonObject["viewerId"] = this.ID;
			jsonObject["nonce"] = Stimulsoft.Report.Web.StiCspHelper.GetNonce();
			jsonObject["theme"] = options.Theme;
			jsonObject["clientGuid"] = ClientGuid;
			// requestAbsoluteUrl is always absolute and carries the query string. requestUrl
			// follows UseRelativeUrls. requestResourcesUrl also follows
			// PassQueryParametersForResources.
			jsonObject["requestAbsoluteUrl"] = GetRequestUrl(htmlHelper, options.Server.RouteTemplate, options.Server.Controller, false, true, options.Server.PortNumber);
			jsonObject["requestUrl"] = GetRequestUrl(htmlHelper, options.Server.RouteTemplate, options.Server.Controller, options.Server.UseRelativeUrls, true, options.Server.PortNumber);
			jsonObject["requestResourcesUrl"] = GetRequestUrl(htmlHelper, options.Server.RouteTemplate, options.Server.Controller, options.Server.UseRelativeUrls, options.Server.PassQueryParametersForResources, options.Server.PortNumber);
			jsonObject["routes"] = routeValues;
			jsonObject["formValues"] = formValues;
			jsonObject["cultureName"] = Stimulsoft.Base.Localization.StiLocalization.CultureName;
            jsonObject["localization"] = options.Localization;
			jsonObject["shortProductVersion"] = Stimulsoft.Report.Web.StiVersionHelper.AssemblyVersion;
			jsonObject["productVersion"] = Stimulsoft.Report.Web.StiVersionHelper.ProductVersion.Trim();
			jsonObject["clientCompatible"] = true;
			// Reflects the unit type of the Height that CreateChildControls assigned, such as
			// Pixel or Percentage.
			jsonObject["heightType"] = this.Height.Type.ToString();
			jsonObject["reportDesignerMode"] = ReportDesignerMode;
			jsonObject["frameworkType"] = "ASP.NET MVC";
			// True only when the dashboard, dashboard-export and dashboard-drawing assemblies are
			// all loaded.
			jsonObject["dashboardAssemblyLoaded"] = Stimulsoft.Report.Dashboard.StiDashboardAssembly.IsAssemblyLoaded && Stimulsoft.Report.Dashboard.StiDashboardExportAssembly.IsAssemblyLoaded && Stimulsoft.Report.Dashboard.StiDashboardDrawingAssembly.IsAssemblyLoaded;
			jsonObject["alternateValid"] = Stimulsoft.Report.Web.StiLicenseHelper.CheckAnyLicense();
			jsonObject["licenseUserName"] = Stimulsoft.Report.Web.StiLicenseHelper.GetUserName();
			jsonObject["licenseIsValid"] = Stimulsoft.Report.Web.StiLicenseHelper.IsValidOnWeb();
			jsonObject["licenseWhiteLabel"] = Stimulsoft.Report.Web.StiLicenseHelper.GetWhiteLabel();
			// The build date is formatted in the en-US culture, so its text does not vary with the
			// server's current culture.
			jsonObject["buildDate"] = Stimulsoft.Base.StiVersion.Created.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-US"));
			jsonObject["listSeparator"] = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			jsonObject["customOpenTypeFonts"] = Stimulsoft.Report.Web.StiFontsHelper.GetCustomOpenTypeFontItems(options.Server.AllowLoadingCustomFontsToClientSide, options.Server.AllowLoadingSystemFontsToClientSide);
			jsonObject["fontNames"] = Stimulsoft.Report.Web.StiFontsHelper.GetFontNames();
			// An unset accent color is sent as an empty string, not as a converted color.
			jsonObject["customThemeAccentColor"] = options.Appearance.CustomThemeAccentColor != System.Drawing.Color.Empty ? Stimulsoft.Report.Web.StiReportHelper.GetHtmlColor(options.Appearance.CustomThemeAccentColor) : string.Empty;
			// True only when the installed helper is a subclass of StiCacheHelper, not the default
			// type the getter creates.
			jsonObject["useCacheHelper"] = CacheHelper != null && CacheHelper.GetType() != typeof(Stimulsoft.Report.Web.StiCacheHelper);
			jsonObject["allowMultiColumnsModeInVariables"] = Stimulsoft.Report.StiOptions.Dictionary.AllowMultiColumnsModeInVariables;
            jsonObject["interactionIconBackgroundColor"] = Stimulsoft.Report.Web.StiReportHelper.GetHtmlColor(Stimulsoft.Report.StiOptions.Viewer.IconBackgroundColor);
            jsonObject["interactionIconForegroundColor"] = Stimulsoft.Report.Web.StiReportHelper.GetHtmlColor(Stimulsoft.Report.StiOptions.Viewer.IconForegroundColor);
            jsonObject["textFormatNegativeColor"] = Stimulsoft.Report.Web.StiReportHelper.GetHtmlColor(Stimulsoft.Report.StiOptions.Engine.NegativeColor);
            jsonObject["useDashboardCacheOnTabSwitch"] = Stimulsoft.Report.StiOptions.Engine.UseDashboardCacheOnTabSwitch;
            jsonObject["useAdvancedTextSearchInFilterElements"] = Stimulsoft.Report.StiOptions.Engine.UseAdvancedTextSearchInFilterElements;


			if (!ReportDesignerMode)
			{
				// The embedded font data is sent only to the full viewer, not in designer mode.
				jsonObject["stimulsoftFontContent"] = Stimulsoft.Report.Web.StiReportResourceHelper.GetStimulsoftFontBase64Data();
			}

			// License validity is checked against the host name of the current request.
			jsonObject["licenseIsValidOnHost"] = Stimulsoft.Report.Web.StiLicenseHelper.IsValidOnHost(System.Web.HttpContext.Current.Request.Url.Host);

			if (options.Server.AllowAntiforgeryToken)
			{
				try
				{					
					// Pulls the token out of the hidden-input HTML from AntiForgery.GetHtml: it
					// skips past the seven characters of value plus the equals sign and quote,
					// then takes text up to the next quote, so value="abc" yields abc. Any
					// exception is swallowed and the token is simply left out.
					string tokenValue = System.Web.Helpers.AntiForgery.GetHtml()?.ToString();
					if (!string.IsNullOrEmpty(tokenValue) && tokenValue.IndexOf("value=") > 0)
					{
						tokenValue = tokenValue.Substring(tokenValue.IndexOf("value=") + 7);
						tokenValue = tokenValue.Substring(0, tokenValue.IndexOf("\""));

						jsonObject["requestToken"] = tokenValue;
					}
				}
				catch { }
			}

			// Append options
			jsonObject["actions"] = options.Actions;
			// The option groups are serialized as part of jsonObject, with camelCase names and
			// enum names as strings.
			jsonObject["server"] = options.Server;
			jsonObject["appearance"] = options.Appearance;
			jsonObject["toolbar"] = options.Toolbar;
			jsonObject["exports"] = options.Exports;
			jsonObject["email"] = options.Email;

			// Convert parameters in json format
			string jsonParameters = Newtonsoft.Json.JsonConvert.SerializeObject(jsonObject, Newtonsoft.Json.Formatting.None,
				new Newtonsoft.Json.JsonSerializerSettings
				{
					ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver(),
					Converters = { new Newtonsoft.Json.Converters.StringEnumConverter() }
				});

            string jsonDefaultExportSettings = Newtonsoft.Json.JsonConvert.SerializeObject(
                Stimulsoft.Report.Web.StiExportsHelper.GetDefaultExportSettings(options.Exports.DefaultSettings),
                Newtonsoft.Json.Formatting.None,
                new Newtonsoft.Json.JsonConverter[] { new Newtonsoft.Json.Converters.StringEnumConverter() }
            );

            // Designer mode also passes scriptsUrl, because that path adds no script tag of its
            // own. Keys are unquoted, so the output is a JavaScript literal, not strict JSON.
            if (ReportDesignerMode)
			{
				string url = GetScriptsUrl();
				string jsonUrl = Newtonsoft.Json.JsonConvert.SerializeObject(url);

				return "{options:" + jsonParameters + ",defaultExportSettings:" + jsonDefaultExportSettings + ",scriptsUrl:" + jsonUrl + "}";
			}
			else
			{
				return "{options:" + jsonParameters + ",defaultExportSettings:" + jsonDefaultExportSettings + "}";
			}
		}

		/// <summary>
		/// Returns null when no request URL can be built. The localization name is encrypted with
		/// the request-params key, Base64-encoded and then URL-encoded before it goes into the
		/// query.
		/// </summary>
		private string GetScriptsUrl()
		{
			string locEncoded = string.IsNullOrEmpty(options.Localization) ? null : System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Stimulsoft.Base.StiEncryption.Encrypt(options.Localization, Stimulsoft.Report.Web.StiRequestParamsHelper.EncryptingKey)));

			string requestUrl = GetRequestUrl(htmlHelper, options.Server.RouteTemplate, options.Server.Controller, options.Server.UseRelativeUrls, options.Server.PassQueryParametersForResources, options.Server.PortNumber);
			if (string.IsNullOrEmpty(requestUrl)) return null;

			// "{action}" is replaced with the configured ViewerEvent action. The separator is "&"
			// when the URL already has a query, so "/Home/ViewerEvent?id=5" continues with "&".
			var url = requestUrl.Replace("{action}", options.Actions.ViewerEvent) + (requestUrl.IndexOf("?") > 0 ? "&" : "?");
			url += "dorlarel_component=Viewer&dorlarel_action=Resource&dorlarel_data=scripts&dorlarel_theme=" + options.Theme.ToString();
			if (!string.IsNullOrEmpty(locEncoded))
				url += "&dorlarel_loc=" + System.Web.HttpUtility.UrlEncode(locEncoded);
			// Cache mode is "none" when resource caching is off, "session" for the Session and
			// ObjectSession modes, and "cache" for every other mode.
			url += "&dorlarel_cachemode=" + (!options.Server.UseCacheForResources ? "none" : (options.Server.CacheMode == Stimulsoft.Report.Web.StiServerCacheMode.Session || options.Server.CacheMode == Stimulsoft.Report.Web.StiServerCacheMode.ObjectSession ? "session" : "cache"));
			// The assembly version becomes part of the resource URL, so the scripts URL changes
			// whenever the version does.
			url += "&dorlarel_version=" + Stimulsoft.Report.Web.StiVersionHelper.AssemblyVersion;

			return url;
		}


		/// <summary>
		/// Width and background come from the options. An empty height defaults to 650 pixels in
		/// scrollbar mode and 100 percent otherwise. Height must be set before RenderJsonParameters
		/// reads its type.
		/// </summary>
		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			this.Width = options.Width;
			this.Height = options.Height.IsEmpty ? (options.Appearance.ScrollbarsMode ? System.Web.UI.WebControls.Unit.Pixel(650) : System.Web.UI.WebControls.Unit.Percentage(100)) : options.Height;
			this.BackColor = options.Appearance.BackgroundColor;

			var mainPanel = new System.Web.UI.WebControls.Panel();
			mainPanel.CssClass = "stiJsViewerMainPanel";
			// The child panel's ID is the viewer ID plus "_JsViewerMainPanel".
			mainPanel.ID = this.ID + "_JsViewerMainPanel";
			this.Controls.Add(mainPanel);

			string jsonParameters = RenderJsonParameters();

			if (ReportDesignerMode)
			{
                Stimulsoft.Report.Web.StiJavaScript jsParameters = new Stimulsoft.Report.Web.StiJavaScript();
                // Designer mode only defines js{ID}Parameters, for example jsViewer1Parameters,
                // and does not construct a viewer here.
                jsParameters.Text = string.Format("var js{0}Parameters = {1};", this.ID, jsonParameters);
				mainPanel.Controls.Add(jsParameters);
			}
			else
			{
                // The script link is added before the constructor script, so StiJsViewer is loaded
                // by the time js{ID} is created.
                Stimulsoft.Report.Web.StiJavaScript jsLink = new Stimulsoft.Report.Web.StiJavaScript();
				jsLink.ScriptUrl = GetScriptsUrl();
				mainPanel.Controls.Add(jsLink);

                Stimulsoft.Report.Web.StiJavaScript js = new Stimulsoft.Report.Web.StiJavaScript();
                js.Text = string.Format("var js{0} = new StiJsViewer({1});", this.ID, jsonParameters);
				mainPanel.Controls.Add(js);
			}
		}


		/// <summary>
		/// Set in the constructor; supplies route data, form values and the application path for
		/// URL building.
		/// </summary>
		private System.Web.Mvc.HtmlHelper htmlHelper;
		private StiMvcViewerOptions options;
		/// <summary>
		/// Backs the static CacheHelper property and is shared by all requests in the process.
		/// </summary>
		private static Stimulsoft.Report.Web.StiCacheHelper cacheHelper;
		/// <summary>
		/// Filled lazily by ClientGuid.
		/// </summary>
		private string clientGuid;
		private bool reportDesignerMode;
		
    }
}
