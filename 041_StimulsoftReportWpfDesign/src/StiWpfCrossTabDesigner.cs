/*
 * Opens the cross-tab editing window as a modal dialog owned by the window that holds the WPF
 * designer control. The dialog's bool result is then mapped to a WinForms DialogResult.
 */
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.WpfDesign.Designer;
using System.Windows;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfCrossTabDesigner : StiWpfComponentDesigner
    {
        public override DialogResult Design(StiComponent component)
        {
            var designerControl = component.Report.Designer.DesignerControl as StiWpfDesignerControl;

            // The cast throws InvalidCastException if the component is not a StiCrossTab.
            var crossTabDesignerWindow = new StiWpfCrossTabDesignerWindow(designerControl, (StiCrossTab)component);
            crossTabDesignerWindow.Owner = StiWindowHelper.FindWindow(designerControl);

            // ShowDialog returns a nullable bool, so both false and null give Cancel.
            if (crossTabDesignerWindow.ShowDialog() == true) return DialogResult.OK;
            return DialogResult.Cancel;
        }

        public StiWpfCrossTabDesigner(IStiDesignerBase designer) : base(designer)
        {
        }
    }
}
