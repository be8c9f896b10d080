/*
 * Renders the report viewer or designer into a Razor view by forwarding options and an element id
 * to StiNetCoreViewer.Create or StiNetCoreDesigner.Create, together with the stored IHtmlHelper.
 * Instances come from the Stimulsoft() extension method on IHtmlHelper. Overloads without an id
 * fall back to the component's own name as the id.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Stimulsoft.Report.NetCore;
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;

namespace Stimulsoft.Report.NetCore
{
	/// <summary>
	/// Represents a class that contains methods for working with types of viewer and designer.
	/// </summary>
	public class StiNetCoreHelper
	{
		#region Fields

        /// <summary>
        /// Set once by the constructor and handed to every Create call.
        /// </summary>
        internal IHtmlHelper htmlHelper;

        #endregion

        #region Methods

        public HtmlString StiNetCoreViewer(StiNetCoreViewerOptions options)
		{
			return StiNetCoreViewer("StiNetCoreViewer", options);
		}

		public HtmlString StiNetCoreViewer(string id, StiNetCoreViewerOptions options)
		{
			// A missing options object stops rendering here with an exception, before any markup
			// is produced.
			if (options == null) throw new Exception("Failed to initialize the StiNetCoreViewer component. Please define the StiNetCoreViewerOptions to work correctly with the viewer.");
			// The global:: prefix is required because, inside this class, the bare name
			// StiNetCoreViewer would bind to this method rather than to the type.
			return global::Stimulsoft.Report.NetCore.StiNetCoreViewer.Create(htmlHelper, id, options);
		}

		public HtmlString StiNetCoreDesigner(StiNetCoreDesignerOptions options)
		{
			return StiNetCoreDesigner("StiNetCoreDesigner", options);
		}

		public HtmlString StiNetCoreDesigner(string id, StiNetCoreDesignerOptions options)
		{
			// Like the viewer overload, null options throw before Create is reached.
			if (options == null) throw new Exception("Failed to initialize the StiNetCoreDesigner component. Please define the StiNetCoreDesignerOptions to work correctly with the designer.");
			return global::Stimulsoft.Report.NetCore.StiNetCoreDesigner.Create(htmlHelper, id, options);
		}

		public StiNetCoreHelper(IHtmlHelper htmlHelper)
		{
			this.htmlHelper = htmlHelper;
		}

        #endregion
    }
}
