using System.Windows.Forms;

using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Components.Design
{
    /// <summary>
    /// The designer of data bands: a double click opens the band form on its data source tab.
    /// </summary>
    public class StiDataBandDesigner : StiBandDesigner
    {
        #region Methods
        /// <summary>
        /// Opens the band form on the data source tab and returns OK whatever the form's result (its OK saves the
        /// selection itself and closes the form without a result).
        /// </summary>
        public override DialogResult Design(StiComponent component)
        {
            using (var form = new StiBandForm(component, StiDataSelectionControl.StartTab.DataSource))
            {
                component.Report?.Designer?.AddOwnedForm(form);
                form.ShowDialog();
            }

            return DialogResult.OK;
        }
        #endregion

        public StiDataBandDesigner(IStiDesignerBase designer) : base(designer)
        {
        }
    }
}
