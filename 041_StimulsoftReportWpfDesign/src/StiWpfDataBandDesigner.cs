/*
 * Edits a data band by opening the band window on its data source tab, owned by the designer's
 * window. It extends the band designer, so band hit-testing is inherited, and only a true dialog
 * result gives OK.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfDataBandDesigner : StiWpfBandDesigner
    {
        #region Methods
        public override System.Windows.Forms.DialogResult Design(StiComponent component)
        {
            var window = new StiBandWindow(component, StiDataSelectionControl.StartTab.DataSource);

            if (component.Report.Designer != null)
                window.Owner = StiWindowHelper.FindWindow(component.Report.Designer.DesignerControl as StiWpfDesignerControl);
            
            if (window.ShowDialog() != true)
                return System.Windows.Forms.DialogResult.Cancel;

            return System.Windows.Forms.DialogResult.OK;
        }
        #endregion

        public StiWpfDataBandDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
