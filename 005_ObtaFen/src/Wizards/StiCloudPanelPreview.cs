/*
 * Hands its own rendering to the label report wizard window it is attached to, so that window
 * draws the label preview into this control's drawing context.
 */
using ObtaFen.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Wpf;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ObtaFen.Wizards
{
    [DesignTimeVisible(false)]
    public sealed class StiCloudPanelPreview : UserControl
    {
        #region Fields
        public StiCloudLabelReportWizardWindow LabelReportWizardWindow;
        #endregion

        #region Methods.override
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // With no wizard window assigned, the null-conditional call skips the preview, leaving
            // only the base control's rendering.
            LabelReportWizardWindow?.panelPreview_Render(drawingContext);
        }
        #endregion
    }
}
