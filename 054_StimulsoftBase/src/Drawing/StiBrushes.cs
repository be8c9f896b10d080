using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// The brushes of the controls, made from StiColors, and the list of hatch styles with their
    /// localized names.
    /// </summary>
    public static class StiBrushes
    {
        #region Fields
        /// <summary>
        /// Every hatch style once; the enum has aliases (Min, Max, Cross, LargeGrid) with the same values.
        /// </summary>
        public static HatchStyle[] HatchStyles = ((HatchStyle[])Enum.GetValues(typeof(HatchStyle))).Distinct().ToArray();

        /// <summary>
        /// The localized names of the hatch styles: HatchStyle to string.
        /// </summary>
        public static Hashtable LocalizedHatchStyles = new Hashtable();
        #endregion

        #region Properties
        public static Brush Selected { get; private set; }

        public static Brush Focus { get; private set; }
        #endregion

        #region Methods
        internal static void InitBrushes()
        {
            Selected?.Dispose();
            Focus?.Dispose();

            Selected = new SolidBrush(StiColors.Selected);
            Focus = new SolidBrush(StiColors.Focus);
        }

        /// <summary>
        /// Returns the hatch style with the name; an unknown name gives the first style.
        /// </summary>
        public static HatchStyle HatchStyleFromName(string name)
        {
            if (Enum.TryParse<HatchStyle>(name, true, out var style))
                return style;

            return HatchStyles[0];
        }

        /// <summary>
        /// Returns the gradient brush of the control surface: from the light to the dark control color.
        /// </summary>
        public static Brush GetControlBrush(Rectangle rect, float angle)
        {
            if (rect.Width < 1) rect.Width = 1;
            if (rect.Height < 1) rect.Height = 1;

            return new LinearGradientBrush(rect, SystemColors.ControlLightLight, SystemColors.Control, angle);
        }
        #endregion

        static StiBrushes()
        {
            // StiColors.InitColors creates the brushes.
            if (Selected == null)
                InitBrushes();
        }
    }
}
