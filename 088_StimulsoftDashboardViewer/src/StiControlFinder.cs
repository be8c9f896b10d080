/*
 * Static helpers walk a WinForms control tree depth first and lazily return the descendants of a
 * given control, either all of them or only those whose runtime type equals a requested type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer
{
    internal class StiControlFinder
    {
        public static IEnumerable<T> FindControls<T>(Control control) where T : Control
        {
            var allControls = control.Controls.Cast<Control>();
            // Each child's own descendants come before the direct children. The match uses exact
            // GetType equality, so subclasses of T are left out.
            return allControls
                            .SelectMany(ctrl => FindControls<T>(ctrl))
                            .Concat(allControls)
                            .Where(c => c.GetType() == typeof(T)).Cast<T>();
        }

        public static IEnumerable<Control> FindControlsAll(Control control, Type type)
        {
            var allControls = control.Controls.Cast<Control>();
            return allControls.SelectMany(ctrl => FindControlsAll(ctrl, type))
                        .Concat(allControls)
                        .Where(c => c.GetType() == type);
        }

        public static IEnumerable<Control> FindControlsAll(Control control)
        {
            var allControls = control.Controls.Cast<Control>();
            return allControls.SelectMany(ctrl => FindControlsAll(ctrl)).Concat(allControls);
        }
    }
}
