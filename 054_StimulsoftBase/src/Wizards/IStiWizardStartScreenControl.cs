using System;

namespace Stimulsoft.Base.Wizards
{
    /// <summary>
    /// The start screen of the designer: recent files, wizards and the report chosen on it.
    /// </summary>
    public interface IStiWizardStartScreenControl
    {
        IntPtr IntPtrParentControl { get; set; }

        IntPtr IntPtrParentForm { get; set; }

        IStiReport Report { get; }

        string ReportPath { get; }

        object RecentFile { get; set; }

        event EventHandler RefreshRecentFiles;

        /// <summary>
        /// The sender is the chosen recent file.
        /// </summary>
        event EventHandler RecentFileChanged;

        event StiCreatedReportEventHandler ReportChanged;

        event EventHandler CloudReportOpened;

        event StiCreatedReportEventHandler ReportPathChanged;

        event EventHandler ButtonMinimizeClick;

        event EventHandler ButtonMaximizeClick;

        event EventHandler ButtonCloseClick;
    }
}
