#region Using directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The base of the services that export a rendered report to a file format. The viewer and the
    /// designer list the services of StiOptions.Services.Exports by GroupCategory and Position and
    /// name them by ExportNameInMenu; every service writes through ExportTo.
    /// </summary>
    public abstract class StiExportService : StiService
    {
        #region Properties
        /// <summary>
        /// Gets the format the service writes.
        /// </summary>
        [Browsable(false)]
        public abstract StiExportFormat ExportFormat { get; }

        /// <summary>
        /// Gets the extension of the files of the format, without the dot.
        /// </summary>
        [Browsable(false)]
        public abstract string DefaultExtension { get; }

        /// <summary>
        /// Gets the group (Document, Web, Text, Data, Image…) under which the menus list the service.
        /// </summary>
        [Browsable(false)]
        public abstract string GroupCategory { get; }

        /// <summary>
        /// Gets the place of the service inside its group of the menus.
        /// </summary>
        [Browsable(false)]
        public abstract int Position { get; }

        /// <summary>
        /// Gets the text of the service in the export menus.
        /// </summary>
        [Browsable(false)]
        public abstract string ExportNameInMenu { get; }

        /// <summary>
        /// Gets or sets whether the export was stopped: an Exporting handler sets it, and the
        /// service ends the export at the next page.
        /// </summary>
        [Browsable(false)]
        public bool IsStopped { get; set; }
        #endregion

        #region Events
        /// <summary>
        /// Occurs for each exported page, with the progress of the export.
        /// </summary>
        public event StiExportingEventHandler Exporting;

        /// <summary>
        /// Raises Exporting for the page value of maximum, in the pass currentPass of maximumPass.
        /// </summary>
        public void InvokeExporting(int value, int maximum, int currentPass, int maximumPass)
        {
            Exporting?.Invoke(this, new StiExportingEventArgs(value, maximum, currentPass, maximumPass));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the filter of the save file dialog for the format.
        /// </summary>
        public abstract string GetFilter();

        /// <summary>
        /// Exports the rendered report to the stream with the settings; a report not rendered yet is
        /// rendered first.
        /// </summary>
        public abstract void ExportTo(StiReport report, Stream stream, StiExportSettings settings);

        /// <summary>
        /// Returns the localized filter named by the key of the FileFilters category; where no
        /// language holds it, the filter is made of the key and the pattern of the extensions.
        /// </summary>
        protected static string GetFileFilter(string key, string pattern)
        {
            var filter = StiLocalization.Get("FileFilters", key, false);
            return filter ?? $"{key} ({pattern})|{pattern}";
        }

        /// <summary>
        /// Renders the report when it is not rendered yet and marks it as exporting; the export
        /// works on the pages of the range that the settings give.
        /// </summary>
        protected List<StiPage> StartExport(StiReport report, StiPagesRange pageRange)
        {
            if (report == null)
                throw new ArgumentNullException(nameof(report));

            if (!report.IsRendered)
                report.Render(false);

            IsStopped = false;
            report.IsExporting = true;
            return (pageRange ?? StiPagesRange.All).GetSelectedPages(report.RenderedPages);
        }

        /// <summary>
        /// Ends the export that StartExport began.
        /// </summary>
        protected static void FinishExport(StiReport report)
        {
            report.IsExporting = false;
        }
        #endregion
    }
}
