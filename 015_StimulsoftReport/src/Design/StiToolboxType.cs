#region Using derictives
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Design;

using Stimulsoft.Report.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Design.ToolbarServices;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Design;
using Stimulsoft.Report.CrossTab.Design;
using Stimulsoft.Report.Engine.FormControls;
using Stimulsoft.Report.Engine.StandardControls;
#endregion

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Describes the StiToolboxType enum.
    /// </summary>
    public enum StiToolboxType
    {
        /// <summary>
        /// None is zero and therefore the default, so code must check for it before treating the
        /// value as Page or Form.
        /// </summary>
        None				= 0,
        Page				= 1,
        Form				= 2		
    }
}
