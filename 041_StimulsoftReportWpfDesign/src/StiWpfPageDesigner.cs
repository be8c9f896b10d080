/*
 * Edits a page through a modal page setup window opened in PageSetupMode.General. A global event
 * may take over first: when InvokeRunPageSetupInDesigner returns true, no window is shown and
 * Cancel is returned. Otherwise the window's true result maps to OK and anything else to Cancel.
 */
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.WpfDesign.Designer;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfPageDesigner : StiWpfComponentDesigner
    {
        public override DialogResult Design(StiComponent component)
        {
            if (!StiOptions.Engine.GlobalEvents.InvokeRunPageSetupInDesigner(component as StiPage))
            {
                var editPage = new StiPageSetupWindow(component as StiPage, Designer, Report.PageSetupMode.General);
                editPage.Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(Designer.DesignerControl as StiWpfDesignerControl);

                var designer = editPage.ShowDialog();
                // Clearing Owner after the dialog closes detaches the closed window from the
                // designer window.
                editPage.Owner = null;

                if (designer != true)
                    return DialogResult.Cancel;
                return DialogResult.OK;
            }

            // Reached only when the global event handled the page setup itself.
            return DialogResult.Cancel;
        }

        public StiWpfPageDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
