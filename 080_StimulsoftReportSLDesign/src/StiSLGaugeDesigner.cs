using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.SLDesign.Gauge;
using Stimulsoft.Report;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// Gives the opportunity to edit components in designer.
    /// </summary>
    public class StiSLGaugeDesigner : StiComponentDesigner
    {
        /// <summary>
        /// Start editing component.
        /// </summary>
        /// <param name="component">Component for editing.</param>
        public override void Design(StiComponent component)
        {
            // The undo point is saved before the editor opens, so the gauge state from before
            // editing can be restored. The label is taken from the "Chart" localization section.
            component.Report.Designer.UndoRedoSave(StiLocalization.Get("Chart", "Series"), true);
            
            // If the component is not a StiGauge, gauge is null and is still passed to the editor
            // window.
            var gauge = component as StiGauge;

            var gaugeEditor = new StiGaugeDesignerWindow(gauge);
            // The gauge is kept in Tag so the Closed handler can reach its report's designer.
            gaugeEditor.Tag = gauge;
            gaugeEditor.Closed += new EventHandler(gaugeEditorWindow_Closed);
            // Show returns at once; the designer only gets focus back in the Closed handler.
            gaugeEditor.Show();
        }

        private void gaugeEditorWindow_Closed(object sender, EventArgs e)
        {
            var gaugeEditor = sender as StiGaugeDesignerWindow;
            // Only a StiSLDesignerControl designer gets focus reset; other designer types skip it.
            var designer = (gaugeEditor.Tag as StiGauge).Report.Designer as StiSLDesignerControl;
            if (designer != null) designer.ResetFocus();
        }


        /// <summary>
        /// Creates a new StiSLGaugeDesigner object that provides editing the indicated component.
        /// </summary>
        /// <param name="designer">Designer which uses the designer.</param>
        public StiSLGaugeDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
