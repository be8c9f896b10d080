using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Keeps the place and the size of the forms of the designer in the settings (under the type name of the form), so
    /// a form opens again where the user left it.
    /// </summary>
    public static class StiFormSettings
    {
        /// <summary>
        /// Gives the form the place and the size kept for it.
        /// </summary>
        public static void Load(Form form)
        {
            Load(form, true, true);
        }

        /// <summary>
        /// Gives the form the place (with <paramref name="loadLocation"/>) and the size (with <paramref name="loadSize"/>)
        /// kept for it.
        /// </summary>
        public static void Load(Form form, bool loadLocation, bool loadSize)
        {
            var group = GetGroup(form);
            StiSettings.Load();

            if (loadSize)
            {
                var size = LoadSize(form);
                form.Size = size;

                // The form scales itself to its font as it loads (AutoScaleMode.Font), after this call in its
                // constructor; the saved size is the size it was shown at, so it is given again once that scaling is
                // done. Given only here, it was scaled again at each opening (under Mono, whose fonts are wider than
                // the designed ones, a form grew by that ratio every time it was shown).
                if (!form.Created)
                    form.Load += (sender, e) => form.Size = size;
            }

            if (loadLocation)
            {
                var x = StiSettings.GetInt(group, "Left", int.MinValue);
                var y = StiSettings.GetInt(group, "Top", int.MinValue);
                if (x != int.MinValue && y != int.MinValue)
                {
                    form.StartPosition = FormStartPosition.Manual;
                    form.Location = new Point(x, y);
                }
            }
        }

        /// <summary>
        /// Gives the form the place and the size kept for it. The settings keep no state of a form (maximized,
        /// minimized): it opens in its normal state whatever <paramref name="UseLastFormState"/> asks.
        /// </summary>
        public static void Load(Form form, bool UseLastFormState)
        {
            Load(form);
        }

        /// <summary>
        /// Returns the size kept for the form, or its own size.
        /// </summary>
        public static Size LoadSize(Form form)
        {
            var group = GetGroup(form);
            StiSettings.Load();
            return new Size(StiSettings.GetInt(group, "Width", form.Width, true), StiSettings.GetInt(group, "Height", form.Height, true));
        }

        /// <summary>
        /// Keeps the place and the size of the form (of its normal state).
        /// </summary>
        public static void Save(Form form)
        {
            var group = GetGroup(form);
            var bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;

            StiSettings.Load();
            StiSettings.Set(group, "Left", bounds.X);
            StiSettings.Set(group, "Top", bounds.Y);
            StiSettings.Set(group, "Width", bounds.Width, true);
            StiSettings.Set(group, "Height", bounds.Height, true);
            StiSettings.Save();
        }

        private static string GetGroup(Form form)
        {
            return "Form" + form.GetType().Name;
        }
    }
}
