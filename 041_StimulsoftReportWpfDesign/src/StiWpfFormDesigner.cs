/*
 * A component designer whose Design opens nothing and always returns OK; its constructor only
 * passes the designer host on to StiComponentDesigner.
 */
#region Using

using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;
#endregion

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public class StiWpfFormDesigner : StiComponentDesigner
    {
        #region Methods
        public override DialogResult Design(StiComponent component)
        {
            // The component is never read, so a null component also gets OK.
            return DialogResult.OK;
        }
        #endregion

        #region Constructors
        public StiWpfFormDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
        #endregion
    }
}
