using System.Windows.Forms;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Components.Design
{
    /// <summary>
    /// The designer of pages: the page setup of the main menu and the ribbon's Page tab opens the
    /// page setup form on the page.
    /// </summary>
    public class StiPageDesigner : StiComponentDesigner
    {
        #region Methods.override
        public override DialogResult Design(StiComponent component)
        {
            using (var form = new StiPageSetupForm(component as StiPage, Designer, StiPageSetupFormPagesSelection.All))
            {
                component?.Report?.Designer?.AddOwnedForm(form);
                return form.ShowDialog();
            }
        }
        #endregion

        public StiPageDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
