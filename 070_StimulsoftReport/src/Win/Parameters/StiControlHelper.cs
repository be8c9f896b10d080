/*
 * Adds an extension method that walks a Windows Forms control tree and yields every control nested
 * below the starting one.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.Viewer;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Win.Parameters
{
    public static class StiControlHelper
    {
        public static IEnumerable<Control> GetAll(this Control control)
        {
            var controls = control.Controls.Cast<Control>();
            // The recursion puts each child's descendants ahead of the direct children, so for a
            // form holding a panel with a button the button comes before the panel; the starting
            // control itself is not yielded.
            return controls.SelectMany(ctrl => ctrl.GetAll()).Concat(controls);
        }
    }
}
