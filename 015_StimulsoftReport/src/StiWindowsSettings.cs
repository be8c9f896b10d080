namespace Stimulsoft.Report
{
    /// <summary>
    /// The place and the size that StiFormSettings kept for a designer form (in its group "Form" and the form's
    /// name), in the units of an unscaled screen: the form scales the size before it takes it.
    /// </summary>
    public class StiWindowsSettings
    {
        #region Properties
        public int X { get; set; }

        public int Y { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// The place and the size kept for the form of that name, or null when none is kept.
        /// </summary>
        public static StiWindowsSettings Get(string formName)
        {
            var group = "Form" + formName;
            StiSettings.Load();

            var width = StiSettings.GetInt(group, "Width", int.MinValue);
            var height = StiSettings.GetInt(group, "Height", int.MinValue);
            if (width == int.MinValue || height == int.MinValue) return null;

            return new StiWindowsSettings
            {
                X = StiSettings.GetInt(group, "Left", 0),
                Y = StiSettings.GetInt(group, "Top", 0),
                Width = width,
                Height = height
            };
        }
        #endregion
    }
}
