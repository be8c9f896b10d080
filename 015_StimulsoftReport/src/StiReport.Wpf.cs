using System;
using Stimulsoft.Base;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.Viewer;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Rendering, showing and printing the report in WPF programs. The WPF viewer window and the WPF
    /// print provider live in Stimulsoft.Report.Wpf, so they are found by the names of their types.
    /// </summary>
    public partial class StiReport
    {
        #region Consts
        private const string WpfViewerWindowTypeName = "Stimulsoft.Report.Viewer.StiWpfViewerWindow, Stimulsoft.Report.Wpf";
        private const string WpfDashboardViewerWindowTypeName = "Stimulsoft.Dashboard.Viewer.Wpf.StiWpfDashboardViewerWindow, Stimulsoft.Dashboard.Viewer.Wpf";
        private const string WpfPrintProviderTypeName = "Stimulsoft.Report.Print.StiWpfPrintProvider, Stimulsoft.Report.Wpf";
        private const string WpfDesignerTypeName = "Stimulsoft.Report.WpfDesign.StiWpfDesigner, Stimulsoft.Report.WpfDesign";
        #endregion

        #region Properties.Wpf
        /// <summary>
        /// Gets whether the report is shown and measured in WPF (set when the WPF controls load).
        /// </summary>
        public bool IsWpf => StiOptions.Configuration.IsWPF;
        #endregion

        #region Methods.Wpf
        /// <summary>
        /// Renders the report in a WPF program. The forms and the progress of the render are those of
        /// WPF when StiOptions.Configuration.IsWPF is set (the WPF controls set it when they load).
        /// </summary>
        public void RenderWithWpf()
        {
            RenderWithWpf(true);
        }

        public void RenderWithWpf(bool showProgress)
        {
            Render(showProgress);
        }

        /// <summary>
        /// Shows the rendered report in the WPF viewer window; a report not yet rendered is rendered first.
        /// </summary>
        public void ShowWithWpf()
        {
            ShowWithWpf(false);
        }

        /// <summary>
        /// Shows the rendered report in the WPF viewer window (the WPF dashboard viewer window for a report with
        /// dashboards), as a modal dialog when dialogWindow is true.
        /// </summary>
        public void ShowWithWpf(bool dialogWindow)
        {
            var typeName = ContainsDashboard ? WpfDashboardViewerWindowTypeName : WpfViewerWindowTypeName;
            var windowType = StiTypeFinder.GetType(typeName);
            if (windowType == null)
                throw new Exception($"Assembly '{typeName.Substring(typeName.IndexOf(',') + 1).Trim()}' is not found");

            if (!IsRendered && !ContainsDashboard)
                RenderWithWpf(false);

            var window = (IStiViewerForm)StiActivator.CreateObject(windowType, this);
            if (dialogWindow)
                window.ShowDialogViewer();
            else
                window.ShowViewer();
        }

        /// <summary>
        /// Shows the rendered report in the WPF viewer window (the designer's preview in a window).
        /// </summary>
        public void ShowWithWpfRibbonGUI()
        {
            ShowWithWpf(false);
        }

        /// <summary>
        /// Prints the rendered report through WPF printing (the WPF print provider), with the print
        /// dialog when showPrintDialog is true; a report not yet rendered is rendered first.
        /// </summary>
        public void PrintWithWpf(bool showPrintDialog)
        {
            var providerType = StiTypeFinder.GetType(WpfPrintProviderTypeName);
            if (providerType == null)
                throw new Exception("Assembly 'Stimulsoft.Report.Wpf' is not found");

            if (!IsRendered)
                RenderWithWpf(false);

            var provider = (IStiWpfPrintProvider)StiActivator.CreateObject(providerType, this);
            provider.Print(null, showPrintDialog, 1, RenderedPages.Count, PrinterSettings.Copies, PrinterSettings.PrinterName);
        }

        /// <summary>
        /// Prints the report through WPF printing with the print dialog, as the WPF viewer (also in a
        /// browser) prints it.
        /// </summary>
        public void PrintWithXbap()
        {
            PrintWithWpf(true);
        }

        /// <summary>
        /// Opens the report in the WPF designer window (Stimulsoft.Report.WpfDesign, found by the name of its type), as a
        /// modal dialog.
        /// </summary>
        public void DesignWithWpf()
        {
            var designerType = StiTypeFinder.GetType(WpfDesignerTypeName);
            if (designerType == null)
                throw new Exception("Assembly 'Stimulsoft.Report.WpfDesign' is not found");

            var designer = (Stimulsoft.Report.Design.IStiDesigner)StiActivator.CreateObject(designerType, this);
            designer.ShowDialogDesigner();
        }

        /// <summary>
        /// Shows the rendered report in the dot-matrix viewer (the report as the TXT export prints it).
        /// </summary>
        public void ShowDotMatrixWithWpf()
        {
            ShowDotMatrix(true);
        }
        #endregion
    }
}
