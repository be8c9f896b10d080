/*
 * Lets the user choose the page a subreport points to in a modal selection window; on a true
 * result the designer surface is refreshed and OK returned, otherwise Cancel.
 */
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.WpfDesign.Designer;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfSubReportDesigner : StiWpfComponentDesigner
    {
        #region Methods
        public override DialogResult Design(StiComponent component)
        {
            // Throws InvalidCastException when Designer is not a StiWpfDesignerControl.
            var designer = (StiWpfDesignerControl)Designer;
            var subReportPageSelectWindow = new StiSubReportPageSelectWindow(component as StiSubReport);
            subReportPageSelectWindow.Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(designer);
            subReportPageSelectWindow.ShowDialog();
            
            // Window.DialogResult is a nullable bool; only true counts as accepted.
            if (subReportPageSelectWindow.DialogResult == true)
            {
                // Refresh runs only after acceptance, so the surface redraws with the chosen page.
                designer.Refresh();
                return DialogResult.OK;
            }

            return DialogResult.Cancel;
        }
        #endregion

        #region Constructors

        public StiWpfSubReportDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
        #endregion

    }
}
