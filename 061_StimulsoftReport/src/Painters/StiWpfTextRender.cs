using System.Windows;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Measures the text of components as the WPF text painter lays it out (StiTextHelper).
    /// </summary>
    public static class StiWpfTextRender
    {
        #region Methods
        /// <summary>
        /// Returns the size of the text laid out in lines no wider than the width; 0 measures it
        /// without a width limit. Html tags are left out of the measured text.
        /// </summary>
        public static SizeD MeasureString(double width, StiText textComp)
        {
            var text = textComp.GetTextForPaint();
            if (textComp.AllowHtmlTags)
                text = StiTextRenderer.GetPlainTextFromHtmlTags(text);

            var rect = new Rect(0, 0, width > 0 ? width : double.PositiveInfinity, double.PositiveInfinity);
            var size = StiTextHelper.MeasureText(StiTextWpfPainter.GetTextInfoFromText(textComp, rect, text));

            return new SizeD(size.Width, size.Height);
        }
        #endregion
    }
}
