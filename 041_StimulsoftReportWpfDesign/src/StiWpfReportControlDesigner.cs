/*
 * A component designer whose Design does no work and always returns DialogResult.OK; its
 * constructor only hands the designer host to the base class.
 */
#region Using

using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;

using System.ComponentModel;
#endregion

namespace Stimulsoft.Report.WpfDesign
{    
	[DesignTimeVisible(false)]
    public class StiWpfReportControlDesigner : StiComponentDesigner
    {
		#region Методы
        public override DialogResult Design(StiComponent component)
        {
            // Returns OK without touching the component, so a null argument returns OK too.
            return DialogResult.OK;
		}		
		#endregion

		#region Конструкторы
        public StiWpfReportControlDesigner(IStiDesignerBase designer)
			: base(designer)
		{
		}
		#endregion
	}
}
