/*
 * A component designer with an empty Design step that always returns DialogResult.OK; construction
 * only forwards the designer host to StiComponentDesigner and sets no state of its own.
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
    public class StiWpfRichTextBoxControlDesigner : StiComponentDesigner
    {
        #region Methods
        public override DialogResult Design(StiComponent component)
        {
            // The component is never used, so callers always get OK whatever they pass, null
            // included.
            return DialogResult.OK;
        }
        #endregion

        #region Constructors
        public StiWpfRichTextBoxControlDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
        #endregion
    }
}
