/*
 * Wraps the base component designer for the WPF designer, passing the designer host straight
 * through without adding behavior.
 */
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Wpf.Designer
{
    public class StiWpfComponentDesigner : StiComponentDesigner
    {
        #region Constructor
        public StiWpfComponentDesigner(IStiDesignerBase designer) : base(designer)
        {
        }
        #endregion
    }
}
