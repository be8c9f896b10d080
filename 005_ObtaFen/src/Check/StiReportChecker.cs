/*
 * Opens one report checks window for a designer's report, closing any earlier one first, and
 * tracks it in a static field that its Closed handler clears.
 */
using System;
using System.Windows;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report.Wpf;
using StiWpfExceptionProvider = Stimulsoft.Report.Wpf.StiWpfExceptionProvider;

namespace ObtaFen.Check
{
    public static class StiReportChecker
    {
        #region Fields
        /// <summary>
        /// Holds the open checks window, or null when none is open.
        /// </summary>
        private static StiChecksViewerWindow currentWindow;
        #endregion

        #region Methods
        public static void RunReportChecker(StiDesignerControl designerControl)
        {
            try
            {
                // Closing the old window first keeps one checks window open at a time.
                if (currentWindow != null)
                    currentWindow.Close();

                currentWindow = new StiChecksViewerWindow(designerControl.Report);
                currentWindow.Owner = designerControl.Parameters.GetRootWindow();
                currentWindow.Closed += CurrentWindow_Closed;
                currentWindow.Show();
            }
            catch (Exception e)
            {
                // Any failure while building or showing the window is reported here, not passed to
                // the caller.
                StiWpfExceptionProvider.Show(e, null, false);
            }
        }
        #endregion

        #region Events
        private static void CurrentWindow_Closed(object sender, EventArgs e)
        {
            currentWindow = null;
        }

        #endregion
    }
}
