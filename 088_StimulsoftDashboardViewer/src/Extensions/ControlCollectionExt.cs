/*
 * Recursively walks a control collection depth-first, yielding each control of type T before any
 * matches nested inside it, including matches inside non-matching containers.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Extensions
{
    public static class ControlCollectionExt
    {
        public static IEnumerable<T> GetControlsOfType<T>(this Control.ControlCollection collection) where T : Control
        {
            foreach (Control control in collection)
            {
                if (control is T t)
                    yield return t;

                foreach (var c in control.Controls.GetControlsOfType<T>())
                    yield return c;
            }
        }
    }
}
