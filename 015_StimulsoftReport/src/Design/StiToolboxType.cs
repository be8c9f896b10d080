/*
 * Names the kind of toolbox in use: none, page or form, with explicit values 0 to 2.
 */
#region Using derictives
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Design;

using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Report.CrossTab.Design;
#endregion

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Describes the StiToolboxType enum.
    /// </summary>
    public enum StiToolboxType
    {
        /// <summary>
        /// None is 0, so an unassigned StiToolboxType field means no toolbox kind.
        /// </summary>
        None				= 0,
        Page				= 1,
        Form				= 2		
    }
}
