using System;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Report.Viewer;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Showing the report in the viewer window. The viewer lives in another assembly
    /// (Stimulsoft.Report.Win, or Stimulsoft.Dashboard.Viewer for dashboards), so its window is
    /// found by the name of its type.
    /// </summary>
    public partial class StiReport
    {
        #region Consts
        private const string ViewerFormTypeName = "Stimulsoft.Report.Viewer.StiViewerForm, Stimulsoft.Report.Win";
        private const string DotMatrixViewerFormTypeName = "Stimulsoft.Report.Viewer.StiDotMatrixViewerForm, Stimulsoft.Report.Win";
        private const string DashboardViewerFormTypeName = "Stimulsoft.Dashboard.Viewer.StiDashboardViewerForm, Stimulsoft.Dashboard.Viewer";
        #endregion

        #region Methods.Show
        /// <summary>
        /// Shows the rendered report in the viewer window; a report not yet rendered is rendered first.
        /// </summary>
        public void Show()
        {
            Show(false);
        }

        /// <summary>
        /// Shows the rendered report in the viewer window, as a modal dialog when dialogWindow is true.
        /// </summary>
        public void Show(bool dialogWindow)
        {
            ShowViewer(null, dialogWindow);
        }

        /// <summary>
        /// Shows the rendered report in a viewer window that is a child (MDI) window of the parent form.
        /// </summary>
        public void Show(Form parentForm)
        {
            ShowViewer(parentForm, false);
        }

        private void ShowViewer(Form parentForm, bool dialogWindow)
        {
            var typeName = ContainsDashboard ? DashboardViewerFormTypeName : ViewerFormTypeName;
            var formType = StiTypeFinder.GetType(typeName);
            if (formType == null)
                throw new Exception($"Assembly '{typeName.Substring(typeName.IndexOf(',') + 1).Trim()}' is not found");

            if (!IsRendered && !ContainsDashboard)
                Render(false);

            var form = (IStiViewerForm)StiActivator.CreateObject(formType, this);
            if (parentForm != null)
                form.ViewerOwner = parentForm;

            if (dialogWindow)
                form.ShowDialogViewer();
            else
                form.ShowViewer();
        }

        /// <summary>
        /// Shows the rendered report in the dot-matrix viewer window (the report as the TXT export
        /// prints it), as a modal dialog when dialogWindow is true.
        /// </summary>
        public void ShowDotMatrix(bool dialogWindow)
        {
            var formType = StiTypeFinder.GetType(DotMatrixViewerFormTypeName);
            if (formType == null)
                throw new Exception($"Type '{DotMatrixViewerFormTypeName}' is not found");

            if (!IsRendered)
                Render(false);

            var form = (IStiViewerForm)StiActivator.CreateObject(formType, this);
            if (dialogWindow)
                form.ShowDialogViewer();
            else
                form.ShowViewer();
        }
        #endregion
    }
}
