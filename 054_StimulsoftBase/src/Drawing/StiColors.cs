using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// The colors of the controls (taken from the system colors by InitColors), the known color names
    /// and the localized names of colors.
    /// </summary>
    public static class StiColors
    {
        #region Fields
        /// <summary>
        /// The names of the known (not system) colors; the lookup ignores case.
        /// </summary>
        public static HashSet<string> NameColors = CreateNameColors();

        /// <summary>
        /// The localized names of the web colors: Color to string.
        /// </summary>
        public static Hashtable LocalizableColors = new Hashtable();

        /// <summary>
        /// The localized names of the system colors: Color to string.
        /// </summary>
        public static Hashtable LocalizableSystemColors = new Hashtable();

        public static string ColorName = "Color";

        public static string WebStr = "Web";

        public static string SystemStr = "System";

        public static string CustomStr = "Custom";

        public static string OtherStr = "Other";
        #endregion

        #region Properties
        public static Color Selected { get; set; }

        public static Color SelectedText { get; set; }

        public static Color Focus { get; set; }

        public static Color Content { get; set; }

        public static Color ActiveCaptionStart { get; set; }

        public static Color ActiveCaptionEnd { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Takes the colors of the controls from the current system colors.
        /// </summary>
        public static void InitColors()
        {
            Selected = SystemColors.Highlight;
            SelectedText = SystemColors.HighlightText;
            Focus = StiColorUtils.Light(SystemColors.Highlight, 60);
            Content = SystemColors.Window;
            ActiveCaptionStart = SystemColors.ActiveCaption;
            ActiveCaptionEnd = SystemColors.GradientActiveCaption;

            StiBrushes.InitBrushes();
            StiPens.InitPens();
        }

        private static HashSet<string> CreateNameColors()
        {
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            foreach (KnownColor knownColor in Enum.GetValues(typeof(KnownColor)))
            {
                var color = Color.FromKnownColor(knownColor);
                if (!color.IsSystemColor)
                    names.Add(color.Name);
            }

            return names;
        }
        #endregion

        static StiColors()
        {
            InitColors();
        }
    }
}
