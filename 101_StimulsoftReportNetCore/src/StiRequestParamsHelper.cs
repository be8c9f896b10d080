/*
 * Turns an incoming controller request into a StiRequestParams. It gathers every
 * "stinetcore_"-prefixed value from the query string and from a form-encoded POST body into the
 * All table. It then decodes the component, the action and the data, plus a base64 JSON parameter
 * blob whose flattened entries are merged into that same table. Action-specific sub-objects are
 * filled from those entries. The remaining helpers build the controller URL and map export formats
 * to content types and file extensions.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Report.NetCore;
using Stimulsoft.Report.NetCore.Export;
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace Stimulsoft.Report.NetCore
{
	#region StiRequestParamsHelper

	/// <summary>
	/// Represents a class that handles user request.
    /// </summary>
	public class StiRequestParamsHelper
	{
		#region Methods

		/// <summary>
		/// Steps run in a fixed order: the action must be decoded before stinetcore_data, because
		/// the Resource branch depends on it, and the JSON parameters must be merged before the
		/// action blocks read names such as fileName.
		/// </summary>
		public static StiRequestParams Get(Controller sender)
		{
			var stiRequestParams = new StiRequestParams();

			foreach (var key in sender.Request.Query.Keys)
			{
				// Query keys without the prefix are ignored; a key with several values is stored
				// as the StringValues text, which joins them with commas.
				if (key.StartsWith("stinetcore_"))
					stiRequestParams.All[key] = sender.Request.Query[key].ToString();
			}

			if (sender.Request.Method == "POST")
			{
				// ContentLength is nullable, so a request without a length header (null) fails
				// this test and its body is not read.
				if (sender.Request.ContentLength > 0)
				{
					var stream = sender.Request.Body;
					// A seekable body is rewound and read in place; otherwise it is copied into a
					// MemoryStream so it can be read here and still handed on.
					if (stream.CanSeek)
					{
						stream.Position = 0;
					}
					else
					{
						stream = new MemoryStream();
						sender.Request.Body.CopyTo(stream);
						stream.Position = 0;
					}

					// The body is parsed as form-encoded text. For example,
					// "stinetcore_action=ExportReport&x=1" stores stinetcore_action =
					// "ExportReport" and skips x. Body values overwrite query values with the same
					// key.
					foreach (var keyValue in new StreamReader(stream).ReadToEnd().Split('&'))
					{
						if (keyValue.StartsWith("stinetcore_"))
						{
							var key = keyValue.Substring(0, keyValue.IndexOf("="));
							var value = keyValue.Substring(keyValue.IndexOf("=") + 1);
							stiRequestParams.All[key] = Uri.UnescapeDataString(value);
						}
					}

					// For a non-seekable original, the rewound copy replaces Request.Body so later
					// readers see the full content.
					if (!sender.Request.Body.CanSeek)
					{
						stream.Position = 0;
						sender.Request.Body = stream;
					}
				}
			}

			if (stiRequestParams.All.ContainsKey("stinetcore_component")) 
				stiRequestParams.Component = (StiComponentType)stiRequestParams.GetEnum("stinetcore_component", typeof(StiComponentType));
			
			if (stiRequestParams.All.ContainsKey("stinetcore_action"))
				stiRequestParams.Action = (StiAction)stiRequestParams.GetEnum("stinetcore_action", typeof(StiAction));

			if (stiRequestParams.All.ContainsKey("stinetcore_data"))
			{
				// For a Resource request, the data is a resource name that StiResourcesHelper
				// reads ("scripts" or a style name); for every other action it is base64-decoded
				// to bytes.
				if (stiRequestParams.Action == StiAction.Resource)
				{
					stiRequestParams.Resource = stiRequestParams.GetString("stinetcore_data");
				}
				else
				{
					stiRequestParams.Data = Convert.FromBase64String(stiRequestParams.GetString("stinetcore_data"));
				}
			}

			if (stiRequestParams.All.ContainsKey("stinetcore_parameters"))
			{
				// The parameters are base64-encoded UTF-8 JSON whose top-level names go into All
				// without the prefix. For example, {"fileName":"a"} makes GetString("fileName")
				// return "a".
				var data = Convert.FromBase64String(stiRequestParams.GetString("stinetcore_parameters"));
				ParseParameters(JsonConvert.DeserializeObject<JContainer>(Encoding.UTF8.GetString(data)), stiRequestParams.All, null);

				if (stiRequestParams.Action == StiAction.GetReportData)
				{
					stiRequestParams.Connection.Name = stiRequestParams.GetString("connectionName");
					stiRequestParams.Connection.DataSourceNames = stiRequestParams.GetArray("dataSourceNames");

					stiRequestParams.Connection.Type = (StiConnectionType)stiRequestParams.GetEnum("connectionType", typeof(StiConnectionType));
					stiRequestParams.Connection.PathData = stiRequestParams.GetString("pathData");
					stiRequestParams.Connection.PathSchema = stiRequestParams.GetString("pathSchema");

					stiRequestParams.Connection.ConnectionString = stiRequestParams.GetString("connectionString");
					stiRequestParams.Connection.QueryString = stiRequestParams.GetString("queryString");
				}

				if (stiRequestParams.Action == StiAction.ExportReport || stiRequestParams.Action == StiAction.ExportReportResponse)
				{
					stiRequestParams.Export.FileName = stiRequestParams.GetString("fileName");
					stiRequestParams.Export.Format = (StiExportFormat)stiRequestParams.GetEnum("exportFormat", typeof(StiExportFormat));
					// This runs after FileName and Format are set on Export, and the sender is
					// passed along with the parameters.
					stiRequestParams.Export.Settings = StiNetCoreViewer.GetExportSettings(sender, stiRequestParams);
					stiRequestParams.Export.OpenAfterExport = stiRequestParams.GetBoolean("openAfterExport");
				}

				if (stiRequestParams.Action == StiAction.EmailReport)
				{
					stiRequestParams.Email.FileName = stiRequestParams.GetString("fileName");
					stiRequestParams.Email.Format = (StiExportFormat)stiRequestParams.GetEnum("exportFormat", typeof(StiExportFormat));
                    // The emailSettings table is serialized back to JSON and populated onto Email,
                    // so its keys fill the Email members with matching names.
                    JsonConvert.PopulateObject(JsonConvert.SerializeObject(stiRequestParams.GetHashtable("emailSettings"), Formatting.None), stiRequestParams.Email);
				}

				// The designer block runs for any designer request, and for a DesignReport action
				// from any component.
				if (stiRequestParams.Component == StiComponentType.Designer || stiRequestParams.Action == StiAction.DesignReport)
				{
					stiRequestParams.Designer.IsWizardUsed = stiRequestParams.GetBoolean("isWizardUsed");
					stiRequestParams.Designer.FileName = stiRequestParams.GetString("fileName");
				}

				// Every interaction action copies all four collections, whichever one it actually
				// uses.
				if (stiRequestParams.Action == StiAction.Variables || stiRequestParams.Action == StiAction.Sorting || stiRequestParams.Action == StiAction.Collapsing || stiRequestParams.Action == StiAction.DrillDown)
				{
					stiRequestParams.Interaction.Action = stiRequestParams.Action;
					stiRequestParams.Interaction.Variables = stiRequestParams.GetHashtable("variables");
					stiRequestParams.Interaction.Sorting = stiRequestParams.GetHashtable("sorting");
					stiRequestParams.Interaction.Collapsing = stiRequestParams.GetHashtable("collapsing");
                    stiRequestParams.Interaction.DrillDown = stiRequestParams.GetArray("drillDown");
				}
			}

			return stiRequestParams;
		}

		/// <summary>
		/// Recursively copies a JSON container into exactly one target: hash, keyed by property
		/// name, or array, appended in order. The top-level call passes All with no array.
		/// </summary>
		private static void ParseParameters(JContainer container, Hashtable hash, ArrayList array)
		{
			// Recursive calls pass both targets as null for a container that is neither an object
			// nor an array, and nothing is stored for it.
			if (hash == null && array == null) return;
			
			// Children that are not properties are named by their index. A top-level JSON array
			// such as [5,6] therefore stores All["0"] = 5 and All["1"] = 6.
			var x = -1;
			foreach (JToken item in container.Children())
			{
				x ++;
                var name = item.Type== JTokenType.Property ? ((JProperty)item).Name : x.ToString();
				var value = item.Type == JTokenType.Property ? ((JProperty)item).Value : item;

				// Nested objects and arrays get a new Hashtable or ArrayList, which the recursive
				// call fills before it is attached below.
				var containerHash = value is JObject ? new Hashtable() : null;
				var containerArray = value is JArray ? new ArrayList() : null;

				if (value is JContainer)
					ParseParameters (((JContainer)value), containerHash != null ? (Hashtable) containerHash : null, containerArray != null ? (ArrayList)containerArray : null);

				if (hash != null)
				{
					// Leaves are stored as the raw JValue.Value, such as a string, long, double,
					// bool or null.
					if (containerHash != null)
						hash[name] = containerHash;
					else if (containerArray != null)
						hash[name] = containerArray;
					else
						hash[name] = ((JValue)value).Value;
				}
                else if (containerHash != null)
                    array.Add(containerHash);
                else if (containerArray != null)
                    array.Add(containerArray);
                else
                    array.Add(((JValue)value).Value);
            }
        }

		/// <summary>
		/// The URL of the controller's actions, with "{action}" left in it for the caller to fill: the route template
		/// (by default "{controller}/{action}") with the controller (by default the current one), relative to the
		/// site or absolute, and with the current request's query values when asked.
		/// </summary>
		internal static string GetRequestUrl(ViewContext viewContext, string routeTemplate, string controller, bool useRelativeUrls, bool passQueryParameters)
		{
			var request = viewContext.HttpContext.Request;
			// With no controller given, the current route's controller value is used.
			if (string.IsNullOrEmpty(controller)) controller = viewContext.RouteData.Values["controller"] as string;
			if (string.IsNullOrEmpty(routeTemplate)) routeTemplate = "{controller}/{action}";

			// PathBase keeps an app mounted under a sub-path, and TrimStart prevents a double
			// slash. For example, PathBase "/app", template "/{controller}/{action}" and
			// controller "Home" give "/app/Home/{action}".
			var url = request.PathBase + "/" + routeTemplate.TrimStart('/').Replace("{controller}", controller);
			if (!useRelativeUrls) url = request.Scheme + "://" + request.Host + url;

			if (passQueryParameters)
			{
				// The component's own "stinetcore_" keys are left out of the passed query, and the
				// other keys and values are percent-escaped.
				var query = string.Join("&", request.Query.Where(q => !q.Key.StartsWith("stinetcore_"))
					.Select(q => Uri.EscapeDataString(q.Key) + "=" + Uri.EscapeDataString(q.Value.ToString())));
				if (query.Length > 0) url += "?" + query;
			}

			return url;
		}

		/// <summary>
		/// Formats without a case here get an empty content type.
		/// </summary>
		internal static string GetContentType(StiExportFormat format)
		{
			switch (format)
			{
				case StiExportFormat.Document:
					return "application/json";

				case StiExportFormat.Pdf:
					return "application/pdf";

				case StiExportFormat.Html:
				case StiExportFormat.Html5:
					return "text/html";

				case StiExportFormat.Excel2007:
					return "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

				case StiExportFormat.Word2007:
					return "application/vnd.openxmlformats-officedocument.wordprocessingml.document";

				case StiExportFormat.Csv:
					return "text/csv";

				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// The cases match GetContentType, except that unknown formats fall back to the "bin"
		/// extension.
		/// </summary>
		internal static string GetFileExtension(StiExportFormat format)
		{
			switch (format)
			{
				case StiExportFormat.Document:
					return "mdc";

				case StiExportFormat.Pdf:
					return "pdf";

				case StiExportFormat.Html:
				case StiExportFormat.Html5:
					return "html";

				case StiExportFormat.Excel2007:
					return "xlsx";

				case StiExportFormat.Word2007:
					return "docx";

				case StiExportFormat.Csv:
					return "csv";

				default:
					return "bin";
			}
		}

		#endregion
	}

	#endregion
}
