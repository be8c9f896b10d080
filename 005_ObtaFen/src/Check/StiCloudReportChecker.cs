/*
 * Opens a modal checks viewer for the designer's current report, owned by the designer's root
 * window; any exception raised while building or showing it is passed to the WPF exception display
 * rather than propagating.
 */
using Stimulsoft.Report.Wpf;
using System;

namespace ObtaFen.Check
{

    public static class StiCloudReportChecker
    {
        #region Methods
        /// <summary>
        /// Displays the report checker dialog.
        /// </summary>
        public static void RunReportChecker(StiDesignerControl designerControl)
        {
            try
            {
                var form = new StiChecksViewerWindow(designerControl.Report)
                {
                    Owner = designerControl.Parameters.GetRootWindow()
                };
                form.ShowDialog();
            }
            catch (Exception e)
            {
                StiWpfExceptionProvider.Show(e, null, false);
            }
        }
        #endregion
    }
}
