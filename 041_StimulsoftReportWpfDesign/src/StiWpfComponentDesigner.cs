/*
 * Gives the WPF designer a component designer that adds nothing of its own: its only constructor
 * passes the designer to the StiComponentDesigner base, which supplies all behavior.
 */
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report;
using System.Media;
using Stimulsoft.Base.Drawing;
 
namespace Stimulsoft.Report.WpfDesign
{
	#region Class StiWpfComponentDesigner
	public class StiWpfComponentDesigner : StiComponentDesigner
    {
        #region Constructor
        public StiWpfComponentDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
        #endregion
    }
    #endregion
}
