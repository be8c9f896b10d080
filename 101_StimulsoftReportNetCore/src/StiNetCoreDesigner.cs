/*
 * Server-side entry points for the web report designer. Create builds an instance whose Render
 * writes HTML: a stylesheet link and a script link, both aimed at the designer event action with
 * Resource parameters, then an init script that constructs the client designer from camel-cased
 * JSON options, then a container div. The static helpers answer designer requests: they turn
 * report text, a file path or an http URL into a JSON StiReportResult, acknowledge saves, forward
 * data requests and dispatch designer events by the parsed request action.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using System.Net;
using System.IO;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json.Serialization;
using Stimulsoft.Base;
using Newtonsoft.Json;
using MimeKit;
using MailKit.Net.Smtp;
using Stimulsoft.Report.NetCore.Export;

namespace Stimulsoft.Report.NetCore
{
	public class StiNetCoreDesigner
    {
        #region Methods.Static

        public static HtmlString Create(IHtmlHelper htmlHelper, string id, StiNetCoreDesignerOptions options)
		{
			var designer = new StiNetCoreDesigner(htmlHelper, id, options);
			return designer.Render();
		}

		#region GetReportResult

		public static ActionResult GetReportResult(Controller sender)
		{
			return GetReportResult(sender, null);
		}

		/// <summary>
		/// This overload hands the work to the viewer, not to the four-argument overload below.
		/// </summary>
		public static ActionResult GetReportResult(Controller sender, string report)
		{
			return StiNetCoreViewer.GetReportResult(sender, report);
		}

		public static ActionResult GetReportResult(Controller sender, string report, string fileName)
		{
			return GetReportResult(sender, report, fileName, null);
		}

		/// <summary>
		/// Null report text gives the default result with type "null", and whitespace-only text
		/// gives type "empty". Other text that does not start like XML or JSON is first tried as a
		/// file path, then as an http URL, and the result is typed by its opening characters.
		/// </summary>
		internal static ActionResult GetReportResult(Controller sender, string report, string fileName, Hashtable parameters)
		{
			var reportResult = new StiReportResult();
			if (report != null)
			{
				report = report.Trim();
				if (report == string.Empty)
				{
					reportResult.Type = "empty";
					reportResult.FileName = fileName;
				}
				else
				{
					// A path is read as UTF-8 and trimmed; a path that does not exist falls
					// through to the URL check.
					if ((!report.StartsWith("<?xml")) && (!report.StartsWith("{")) && File.Exists(report))
					{
						report = File.ReadAllText(report, Encoding.UTF8).Trim();
					}
					else if (report.StartsWith("http"))
					{
						#region Load by server side
						// Blocks on the async call; on any status other than 200 the URL string
						// itself stays as the report text.
						var response = httpClient.GetAsync(report).Result;
						if (response.StatusCode == global::System.Net.HttpStatusCode.OK)
						{
							report = response.Content.ReadAsStringAsync().Result;
						}
						#endregion
					}

					if (report.StartsWith("<?xml"))
					{
						// The header runs up to and including the first quote followed by a
						// closing bracket, or is the first 200 characters when there is none;
						// "StiDocument" in quotes inside it marks a snapshot.
						var xmlHeader = report.IndexOf("\">") > 0 ? report.Substring(0, report.IndexOf("\">") + 2) : report.Substring(0, 200);
						reportResult.Type = xmlHeader.IndexOf("\"StiDocument\"") > 0 ? "snapshot" : "template";
						reportResult.Format = "xml";
					}
					if (report.StartsWith("{"))
					{
						// JSON counts as a snapshot when it contains a "RenderedPages": key,
						// otherwise as a template.
						reportResult.Type = report.IndexOf("\"RenderedPages\":") > 0 ? "snapshot" : "template";
						reportResult.Format = "json";
					}
					// Text that matched neither format keeps type "null" and is sent without
					// content or file name.
					if (reportResult.Type != "null")
					{
						reportResult.Report = report;
						reportResult.FileName = fileName;
                        reportResult.Variables = parameters;
					}
				}
			}
			return reportResult.GetFileContentResult();
		}
		#endregion

		#region SaveReportResult

		public static IActionResult SaveReportResult(Controller sender)
		{
			return SaveReportResult(sender, true, null);
		}

		public static IActionResult SaveReportResult(Controller sender, bool success, string message)
		{
			var result = new StiResult()
			{
				Success = success,
				Notice = message
			};
			return result.GetFileContentResult();
		}
		#endregion

		#region GetReportDataResult

		public static IActionResult GetReportDataResult(Controller sender)
		{
			return GetReportDataResult(sender, null);
		}

		public static IActionResult GetReportDataResult(Controller sender, object data)
		{
			return StiNetCoreViewer.GetReportDataResult(sender, data);
		}
		#endregion

		#region DesignerEventResult
		/// <summary>
		/// Only resource and data requests are answered here; any other action yields an empty
		/// result.
		/// </summary>
		public static IActionResult DesignerEventResult(Controller sender)
		{
			var requestParams = StiRequestParamsHelper.Get(sender);
			switch (requestParams.Action)
			{
				case StiAction.Resource:
					return StiResourcesHelper.Get(requestParams);
				case StiAction.GetReportData:
					// The parsed request parameters themselves are passed as the data object.
					return GetReportDataResult(sender, requestParams);
			}
			return new EmptyResult();
		}
		#endregion

		#region GetReportString
		public static StiRequestParams GetRequestParams(Controller sender)
		{
			return StiRequestParamsHelper.Get(sender);
		}

		public static string GetReportString(Controller sender)
		{
			var requestParams = StiRequestParamsHelper.Get(sender);
			// Decodes the raw request payload as UTF-8.
			return Encoding.UTF8.GetString(requestParams.Data);
		}

		public static string GetReportName(Controller sender)
		{
			var requestParams = StiRequestParamsHelper.Get(sender);
			return requestParams?.Designer.FileName;
		}
		#endregion
		#endregion

		#region Methods.Render
        /// <summary>
        /// Gathers the designer settings into a hashtable and serializes it with camel-cased
        /// property names, which also apply to the nested option objects; the license key is added
        /// only when one is set.
        /// </summary>
        private string RenderOptions()
		{
			var parameters = new Hashtable
			{
				{ "id", this.id },
				{ "version", StiVersionHelper.AssemblyVersion},
				{ "theme", this.options.Theme.ToString() },
				{ "localization", this.options.Localization },
				{ "localizationList", this.options.LocalizationList },
				{ "width", this.options.Width },
				{ "height", this.options.Height },
				{ "requestUrl", StiRequestParamsHelper.GetRequestUrl(
					this.htmlHelper.ViewContext, 
					this.options.Server.RouteTemplate, 
					this.options.Server.Controller, 
					this.options.Server.UseRelativeUrls,
					true
					)
				},
                { "actions", this.options.Actions },
				{ "server", this.options.Server },
				{ "appearance", this.options.Appearance },
				{ "toolbar", this.options.Toolbar },
				{ "bands", this.options.Bands },
				{ "crossBands", this.options.CrossBands },
				{ "components", this.options.Components },
				{ "dictionary", this.options.Dictionary }
			};
            if (!string.IsNullOrEmpty(StiLicense.Key))
            {
                parameters["licenseKey"] = StiLicense.Key;
            }

			return JsonConvert.SerializeObject(parameters, Formatting.None, new JsonSerializerSettings
			{
				ContractResolver = new CamelCasePropertyNamesContractResolver()
			});
		}

		public HtmlString Render()
		{
			// Every "2013" gains a trailing dot and the whole name is lowercased, e.g. "X2013Y"
			// becomes "x2013.y".
			var theme = this.options.Theme.ToString().Replace("2013", "2013.").ToLower();

            StringBuilder html = new StringBuilder();
            string baseUrl = StiRequestParamsHelper.GetRequestUrl(this.htmlHelper.ViewContext, this.options.Server.RouteTemplate, this.options.Server.Controller, this.options.Server.UseRelativeUrls, this.options.Server.PassQueryParametersForResources);

            #region StiStyle
            var style = new StiStyle();
			// The action placeholder is filled in.
			style.Link = baseUrl.Replace("{action}",this.options.Actions.DesignerEvent);
			// Query parameters are joined with "&" if the URL already has a "?" after its first
			// character, otherwise with "?".
			style.Link += style.Link.IndexOf("?") > 0 ? "&" : "?";
			style.Link += string.Format("stinetcore_component=Designer&stinetcore_action=Resource&stinetcore_data={0}&version={1}",
				theme,
				StiVersionHelper.AssemblyVersion);
			style.Render(html);
			#endregion

			#region StiJavaScript
			var js = new StiJavaScript();
			js.Link = baseUrl.Replace("{action}",this.options.Actions.DesignerEvent);
			js.Link += js.Link.IndexOf("?") > 0 ? "&" : "?";
			// The same endpoint serves the scripts, and the version parameter changes with each
			// assembly version.
			js.Link += string.Format("stinetcore_component=Designer&stinetcore_action=Resource&stinetcore_data=scripts&version={0}",StiVersionHelper.AssemblyVersion);
			js.Render(html);
			#endregion
			
			var options = this.RenderOptions();

            #region Render init script
            var script = new StiJavaScript();
			// Declares a variable named js followed by the id, e.g. id "Designer1" gives
			// jsDesigner1.
			script.Append(String.Format(@"var js{0} = new StiNetCoreDesigner({1});", this.id, options));
			script.Render(html);
			#endregion

			// Container div whose id is "content" followed by the control id.
			html.Append(string.Format("<div id='content{0}'></div>", this.id));
			return new HtmlString(html.ToString());
		}
		#endregion

		#region Constructors
		public StiNetCoreDesigner(IHtmlHelper htmlHelper, string id, StiNetCoreDesignerOptions options)
		{
			this.htmlHelper = htmlHelper;
			this.id = id;
			this.options = options;
		}
		#endregion

		#region Fields
		private IHtmlHelper htmlHelper;
		private string id;
		StiNetCoreDesignerOptions options;

        /// <summary>
        /// One client shared by all server-side report downloads.
        /// </summary>
        private static HttpClient httpClient = new global::System.Net.Http.HttpClient();
        #endregion
    }
}
