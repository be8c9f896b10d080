/*
 * Opens a gauge editor when a gauge component is designed. StiGaugeV2InitHelper.AllowOldEditor
 * selects between a modal V1 editor and a modeless V2 editor. Each branch first sets the gauge's
 * scale mode and records an undo point.
 */
using System.Windows;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.WpfDesign.Designer;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfGaugeDesigner : StiWpfComponentDesigner
    {
        #region Methods
        public override DialogResult Design(StiComponent component)
        {
            var gauge = (StiGauge)component;
            // The gauge mode is switched to match the chosen editor before that editor opens.
            if (StiGaugeV2InitHelper.AllowOldEditor)
            {
                gauge.Mode = StiScaleMode.V1;

                // The undo point is recorded before the editor opens, so the gauge's earlier state
                // can be restored; its label comes from the Chart/Series localization entry.
                component.Report.Designer.UndoRedoSave(StiLocalization.Get("Chart", "Series"), true);
                var designWindow = new StiCloudGaugeDesignerWindow(gauge)
                {
                    Owner = (component.Report.Designer.DesignerControl as StiWpfDesignerControl).FindWindow()
                };

                bool result = designWindow.ShowDialog() == true;
                // The designer view is refreshed after the dialog closes, whether it was confirmed
                // or not; only an unconfirmed close returns Cancel.
                StiWpfDesignerUpdate.Update((StiWpfDesignerControl)component.Report.Designer.DesignerControl, component);

                if (result == false)
                    return DialogResult.Cancel;
            }
            else
            {
                gauge.Mode = StiScaleMode.V2;

                component.Report.Designer.UndoRedoSave(StiLocalization.Get("Chart", "Series"), true);
                var designWindow = new StiCloudGaugeV2DesignerWindow((StiWpfDesignerControl)this.Designer, gauge)
                {
                    Owner = (component.Report.Designer.DesignerControl as StiWpfDesignerControl).FindWindow()
                };

                // Show returns at once, so this branch returns OK without waiting for the editor
                // and does not refresh the designer here.
                designWindow.Show();
            }

            return DialogResult.OK;
        }

        public StiWpfGaugeDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
        #endregion
    }
}
