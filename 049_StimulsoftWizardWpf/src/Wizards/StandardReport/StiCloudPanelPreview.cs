/*
 * Draws nothing of its own: after the base render, it passes its drawing context to the label
 * wizard window's preview renderer whenever one is assigned.
 */
using Stimulsoft.Report;
using Stimulsoft.Base.Localization;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    [DesignTimeVisible(false)]
    public sealed class StiCloudPanelPreview : UserControl
    {
        public StiLabelReportWizardWindow LabelReportWizardWindow;

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // While the field is unset, the control renders only its base content.
            if (LabelReportWizardWindow != null)
                LabelReportWizardWindow.panelPreview_Render(drawingContext);
        }
    }
}
