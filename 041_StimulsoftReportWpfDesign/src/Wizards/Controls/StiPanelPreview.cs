/*
 * Paints a preview panel for the label report wizard by running the normal user-control render and
 * then handing the drawing context to the wizard window that owns the panel.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign.Wizards.Controls
{
    [DesignTimeVisible(false)]
    public class StiPanelPreview : UserControl
    {
        #region Fields
        /// <summary>
        /// Set by the owning wizard window. While it is null, only the base render runs.
        /// </summary>
        public StiLabelReportWizardWindow LabelReportWizardWindow;
        #endregion

        #region Events
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (LabelReportWizardWindow != null)
                LabelReportWizardWindow.panelPreview_Render(drawingContext);
        }
        #endregion
    }
}
