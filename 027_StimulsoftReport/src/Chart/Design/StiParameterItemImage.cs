/*
 * Declares an enum with two members, None and Parameter, whose underlying values are 0 and 1 in
 * declaration order.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Chart.Design
{
    public enum StiParameterItemImage
    {
        None,
        Parameter,
    }
}
