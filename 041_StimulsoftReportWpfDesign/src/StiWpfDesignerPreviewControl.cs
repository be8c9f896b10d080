using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Report.Viewer;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The body of the designer's preview tab: a WPF viewer showing the report as it is designed, rendered when the tab
    /// is shown (and again on Refresh). The viewer is made when the tab is first shown and dropped when another tab is.
    /// </summary>
    public class StiWpfDesignerPreviewControl : UserControl
    {
        #region Fields
        private readonly StiWpfDesignerControl designer;
        private bool clearOldReport = true;
        #endregion

        #region Properties
        /// <summary>
        /// The viewer of the tab, or null before the tab is shown and after it is left.
        /// </summary>
        public StiWpfViewerControl ViewerControl { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Makes the viewer when the tab has none.
        /// </summary>
        public void InitializeViewerControl()
        {
            if (ViewerControl != null) return;

            ViewerControl = new StiWpfViewerControl();
            Content = ViewerControl;
        }

        /// <summary>
        /// Drops the viewer and the document it showed.
        /// </summary>
        public void DisposeViewer()
        {
            if (ViewerControl == null) return;

            ViewerControl.Report = null;
            ViewerControl = null;
            Content = null;
        }

        /// <summary>
        /// Sets whether the next refresh drops the document shown before (false while the preview refreshes itself).
        /// </summary>
        public void ClearOldReportOnAutoRefresh(bool value)
        {
            clearOldReport = value;
        }

        /// <summary>
        /// Renders a copy of the designed report (its data kept) and shows it in the viewer.
        /// </summary>
        public void DoRefresh()
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new Action(DoRefresh));
                return;
            }

            var source = designer?.Report;
            if (source == null) return;

            InitializeViewerControl();
            if (clearOldReport)
                ViewerControl.Report = null;

            try
            {
                designer.InvokeClearingCompilerResults();

                var report = new StiReport();
                using (var stream = new MemoryStream())
                {
                    source.Save(stream);
                    stream.Seek(0, SeekOrigin.Begin);
                    report.Load(stream);
                }
                report.RegData(source.DataStore, false);
                report.RegBusinessObject(source.BusinessObjectsStore, false);

                StiOptions.Engine.GlobalEvents.InvokePreviewingReportInDesigner(designer);
                report.Render(false);

                if (report.CompilerResults != null && report.CompilerResults.Errors.Count > 0)
                    designer.InvokeShowingCompilerResults(report.CompilerResults);

                ViewerControl.Report = report;
            }
            catch (Exception ex)
            {
                StiLogService.Write(GetType(), ex);
                Stimulsoft.Controls.Wpf.Exceptions.StiWpfExceptionProvider.Show(ex);
            }
            finally
            {
                clearOldReport = true;
            }
        }
        #endregion

        public StiWpfDesignerPreviewControl(StiWpfDesignerControl designer)
        {
            this.designer = designer;
            if (designer != null)
                designer.DesignerPreviewControl = this;
        }
    }
}
