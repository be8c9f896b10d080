/*
 * Reapplies the current theme across the application by scanning every open form recursively. Each
 * control or form implementing IStiVisualThemeControl refreshes its theme colors and is
 * invalidated so it repaints.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Helpers
{
    public class StiUXHelper
    {
        public static void SwitchTheme()
        {
            var forms = Application.OpenForms.Cast<Form>().ToList();
            foreach (var form in forms)
            {
                GetAll(form)
                    .Where(c => c is IStiVisualThemeControl)
                    .ToList()
                    .ForEach(c =>
                    {
                        (c as IStiVisualThemeControl).RefreshThemeColors();
                        c.Invalidate();
                    });

                if (form is IStiVisualThemeControl themeForm)
                {
                    themeForm?.RefreshThemeColors();
                    form.Invalidate();
                }
            }
        }

        public static IEnumerable<Control> GetAll(Control control)
        {
            var controls = control.Controls.Cast<Control>();

            // The walk is recursive and lazy, and each child's descendants come before the direct
            // children. The starting control itself is not included, which is why SwitchTheme
            // handles the form separately.
            return controls.SelectMany(ctrl => GetAll(ctrl)).Concat(controls);
        }
    }
}
