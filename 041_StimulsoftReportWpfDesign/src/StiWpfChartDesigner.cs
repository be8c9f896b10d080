/*
 * Edits a chart component through the cloud chart window shown modally. That window is owned by
 * the designer's window when the report has a designer. A true dialog result maps to OK, and false
 * or no result maps to Cancel.
 */
#region Usings
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

using Stimulsoft.Report.Chart;

using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Report.WpfDesign.Chart;
using System.Windows;
using Stimulsoft.Controls.Wpf.Helpers;
#endregion

namespace Stimulsoft.Report.WpfDesign
{
	[DesignTimeVisible(false)]
	public class StiWpfChartDesigner : Stimulsoft.Report.WpfDesign.Designer.StiWpfComponentDesigner
	{
		#region Methods
        public override DialogResult Design(StiComponent component)
        {
            // The component is passed as StiChart, so a component of another type reaches the
            // window as null.
            StiCloudChartWindow window = new StiCloudChartWindow(component as StiChart);
            if (component.Report.Designer != null)
            {
                window.Owner = StiWindowHelper.FindWindow(component.Report.Designer.DesignerControl as StiWpfDesignerControl);
            }
            // GetValueOrDefault turns a null ShowDialog result into false, so a window closed
            // without a result counts as Cancel.
            bool dialogResult = window.ShowDialog().GetValueOrDefault();
            // Refreshes the designer whether the user accepted or cancelled, when a designer is
            // present, as the owner step above also allows for its absence.
            if (component.Report.Designer != null)
                StiWpfDesignerUpdate.Update((StiWpfDesignerControl)component.Report.Designer.DesignerControl, component);

            if (!dialogResult) return DialogResult.Cancel;

            return DialogResult.OK;            
        }
		#endregion

		public StiWpfChartDesigner(Stimulsoft.Report.Design.IStiDesignerBase designer) : base(designer)
		{
		}
	}
}
