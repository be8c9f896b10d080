using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Keeps the place and size of a designer form and the widths of its splitters in the settings, under the form's
    /// name (the older forms' store; the newer ones use StiFormSettings).
    /// </summary>
    public static class StiFormsConfig
    {
        #region Methods
        public static void Load(Form form, string name)
        {
            StiSettings.Load();
            var width = StiSettings.GetInt(name, "Width", -1);
            var height = StiSettings.GetInt(name, "Height", -1);
            if (width > 0 && height > 0)
                form.Size = new Size(width, height);

            var left = StiSettings.GetInt(name, "Left", int.MinValue);
            var top = StiSettings.GetInt(name, "Top", int.MinValue);
            if (left != int.MinValue && top != int.MinValue)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(left, top);
            }
        }

        public static void Save(Form form, string name)
        {
            if (form.WindowState == FormWindowState.Normal)
            {
                StiSettings.Set(name, "Left", form.Left);
                StiSettings.Set(name, "Top", form.Top);
                StiSettings.Set(name, "Width", form.Width);
                StiSettings.Set(name, "Height", form.Height);
            }
            StiSettings.Save();
        }

        /// <summary>
        /// Returns the width kept for the splitter; -1 where none is kept.
        /// </summary>
        public static int GetSplitter(string name, string key)
        {
            return StiSettings.GetInt(name, key, -1);
        }

        public static void SetSplitter(string name, string key, int width)
        {
            StiSettings.Set(name, key, width);
            StiSettings.Save();
        }
        #endregion
    }
}
