/*
 * Shows the subreport page selection dialog for a component, then refreshes the designer and
 * returns the dialog's result.
 */
using Stimulsoft.Report.Components;
using System.Windows.Forms;

namespace Stimulsoft.Report.Components.Design
{
    public class StiSubReportDesigner : StiComponentDesigner
    {
        #region Methods.override
        public override DialogResult Design(StiComponent component)
        {
            // If component is not a StiSubReport, the as cast hands null to the form.
            using (var form = new StiSubReportPageSelectForm(component as StiSubReport, FirstRun))
            {
                component?.Report?.Designer?.AddOwnedForm(form);

                form.ShowDialog();
                Designer.Refresh();

                return form.DialogResult;
            }
        }

        #endregion

        public StiSubReportDesigner(Stimulsoft.Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
