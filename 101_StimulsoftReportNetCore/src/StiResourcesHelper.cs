/*
 * Serves the embedded JavaScript and CSS that the viewer and designer request. The requested
 * Resource value selects either one concatenated script bundle or a component style sheet. Both
 * are read as manifest resources from the assembly named after this namespace and returned as
 * UTF-8 bytes.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.AspNetCore.Html;

namespace Stimulsoft.Report.NetCore
{
	#region StiResourcesHelper

	/// <summary>
	/// Represents a class that handles the request for resources.
    /// </summary>
	internal class StiResourcesHelper
	{
		#region Methods

		/// <summary>
		/// Returns null when the request names no resource.
		/// </summary>
		internal static FileResult Get(StiRequestParams requestParams)
		{
			if (!string.IsNullOrEmpty(requestParams.Resource))
			{
				// Only the exact value "scripts" selects the script bundle; any other value is
				// treated as a style name.
				if (requestParams.Resource == "scripts")
					return new FileContentResult(GetScripts(requestParams.Component), "text/javascript");
				else
					return new FileContentResult(GetStyles(requestParams.Component, requestParams.Resource), "text/css");
			}

			return null;
		}

		private static byte[] GetScripts(StiComponentType component)
		{
			var prefix = typeof(StiNetCoreHelper).Namespace;
			// Resource names are built from the same namespace prefix used as the assembly name. A
			// missing resource makes GetManifestResourceStream return null, and the StreamReader
			// constructor then throws.
			var assembly = Assembly.Load(new AssemblyName(prefix));
			var content = string.Empty;

            // The scripts are concatenated in a fixed order: the core library, then its maps
            // (appended without a separator), then helper, then the viewer core. Each later script
            // is preceded by a newline.
            using (var reader = new StreamReader(assembly.GetManifestResourceStream($"{prefix}.Resources.Scripts.stimulsoft.reports.js")))
            {
				content = reader.ReadToEnd();
			}

			using (var reader = new StreamReader(assembly.GetManifestResourceStream($"{prefix}.Resources.Scripts.stimulsoft.reports.maps.js")))
			{
				content += reader.ReadToEnd();
			}

			using (var reader = new StreamReader(assembly.GetManifestResourceStream($"{prefix}.Resources.Scripts.helper.js")))
			{
				content += "\n" + reader.ReadToEnd();
			}

			using (var reader = new StreamReader(assembly.GetManifestResourceStream($"{prefix}.Resources.Scripts.stimulsoft.viewer.js")))
			{
				content += "\n" + reader.ReadToEnd();
			}

			// A Viewer adds viewer.js and a Designer adds the designer library and designer.js;
			// any other component gets only the shared scripts.
			if (component == StiComponentType.Viewer)
            {
				using (var reader = new StreamReader(assembly.GetManifestResourceStream($"{prefix}.Resources.Scripts.viewer.js")))
				{
					content += "\n" + reader.ReadToEnd();
				}
			}

			if (component == StiComponentType.Designer)
			{
				using (var reader = new StreamReader(assembly.GetManifestResourceStream($"{prefix}.Resources.Scripts.stimulsoft.designer.js")))
				{
					content += "\n" + reader.ReadToEnd();
				}

				using (var reader = new StreamReader(assembly.GetManifestResourceStream($"{prefix}.Resources.Scripts.designer.js")))
				{
					content += "\n" + reader.ReadToEnd();
				}
			}

			return Encoding.UTF8.GetBytes(content);
		}

        private static byte[] GetStyles(StiComponentType component, string styleName)
        {
            var prefix = typeof(StiNetCoreHelper).Namespace;
            var assembly = Assembly.Load(new AssemblyName(prefix));
            var content = string.Empty;

			// The resource name uses the lowercased component name. For example, Viewer with style
			// name "s" reads "...Styles.stimulsoft.viewer.s.css".
			using (var reader = new StreamReader(assembly.GetManifestResourceStream($"{prefix}.Resources.Styles.stimulsoft.{component.ToString().ToLower()}.{styleName}.css")))
			{
				content = reader.ReadToEnd();
			}

			if (component == StiComponentType.Designer)
            {
				// The designer also needs viewer CSS, with gray themes mapped to white.
				// "verydarkgray" must be replaced before "darkgray", since replacing "darkgray"
				// first would turn "verydarkgray" into "verywhite".
				styleName = styleName.Replace("lightgray", "white").Replace("verydarkgray", "white").Replace("darkgray", "white");

				using (var reader = new StreamReader(assembly.GetManifestResourceStream($"{prefix}.Resources.Styles.stimulsoft.viewer.{styleName}.css")))
				{
					content += "\n" + reader.ReadToEnd();
				}
			}

			return Encoding.UTF8.GetBytes(content);
		}

		#endregion
	}

	#endregion
}
