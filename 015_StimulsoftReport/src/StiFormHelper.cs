using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Keeps the place, the size and the state of a main window (the designer, the options helper) in the settings
    /// under the name given.
    /// </summary>
    public static class StiFormHelper
    {
        /// <summary>
        /// Reads the place, the size and the state kept under the name; the values given stay where nothing is kept.
        /// With <paramref name="scaled"/> the size is kept at the scale 1.
        /// </summary>
        public static void LoadStateForm(Form form, string name, ref Point location, ref Size size, ref FormWindowState state, bool scaled)
        {
            LoadStateForm(form, name, ref location, ref size, scaled);
            StiSettings.Load();
            state = (FormWindowState)StiSettings.GetInt(name, "State", (int)state);
        }

        /// <summary>
        /// Reads the place and the size kept under the name.
        /// </summary>
        public static void LoadStateForm(Form form, string name, ref Point location, ref Size size, bool scaled)
        {
            StiSettings.Load();
            location = new Point(StiSettings.GetInt(name, "Left", location.X), StiSettings.GetInt(name, "Top", location.Y));
            size = new Size(StiSettings.GetInt(name, "Width", size.Width, scaled), StiSettings.GetInt(name, "Height", size.Height, scaled));
        }

        /// <summary>
        /// Keeps the place and the size (of the normal state) and the state of the form under the name; a minimized
        /// form is kept as normal.
        /// </summary>
        public static void SaveStateForm(Form form, string name, bool scaled)
        {
            var bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            var state = form.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : form.WindowState;

            StiSettings.Load();
            StiSettings.Set(name, "Left", bounds.X);
            StiSettings.Set(name, "Top", bounds.Y);
            StiSettings.Set(name, "Width", bounds.Width, scaled);
            StiSettings.Set(name, "Height", bounds.Height, scaled);
            StiSettings.Set(name, "State", (int)state);
            StiSettings.Save();
        }
    }
}
