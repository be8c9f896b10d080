/*
 * Flattens a control tree into one lazily built sequence of every nested child control, without
 * the starting control itself.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Win.Parameters
{
    public static class StiControlHelper
    {
        public static IEnumerable<Control> GetAll(Control control)
        {
            var controls = control.Controls.Cast<Control>();

            // The descendants of all children come before the direct children themselves.
            return controls.SelectMany(ctrl => GetAll(ctrl)).Concat(controls);
        }
    }
}
