using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Helpers
{
    /// <summary>
    /// Fits texts into the width of the buttons that show them.
    /// </summary>
    public static class StiStringHelper
    {
        /// <summary>
        /// Returns the longest start of the text that fits maxWidth, its last 3 characters replaced by "..." when it
        /// is longer than 6; a text that fits is returned whole (as the controls' download button fits its name).
        /// </summary>
        public static string GetMeasureText(string text, Font font, double maxWidth)
        {
            if (string.IsNullOrEmpty(text)) return text;

            for (var index = 0; index < text.Length; index++)
            {
                var value = text.Substring(0, index);
                if (maxWidth < TextRenderer.MeasureText(value, font).Width)
                    return value.Length <= 6 ? value : value.Substring(0, value.Length - 3) + "...";
            }
            return text;
        }
    }
}
