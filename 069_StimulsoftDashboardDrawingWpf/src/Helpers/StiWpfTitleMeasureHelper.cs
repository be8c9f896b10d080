using System;
using System.Drawing;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Helpers;

public static class StiWpfTitleMeasureHelper
{
    #region Methods
    /// <summary>
    /// Measures the size of the title without wrapping height.
    /// </summary>
    public static SizeD MeasureTitle(IStiTitle title)
    {
        return MeasureTitle(title, title?.Text);
    }

    /// <summary>
    /// Measures the size of the title without wrapping height.
    /// </summary>
    public static SizeD MeasureTitle(IStiTitle title, string titleText)
    {
        return MeasureTitle(null, null, title, titleText);
    }

    /// <summary>
    /// Measures the size of the title in the passed rectangle.
    /// </summary>
    public static SizeD MeasureTitle(DrawingContext dc, RectangleD? rect, IStiTitle title, string titleText)
    {
        // Hidden or absent titles take no space.
        if (title == null || !title.Visible)
            return SizeD.Empty;
        
        // Minimum title height; a taller measured text raises it, and a passed rectangle caps it.
        var resultHeight = 25d;

        // Blank text still reserves the minimum height and spans the rectangle width, or zero
        // width without a rectangle.
        if (string.IsNullOrWhiteSpace(titleText))
            return new SizeD(rect?.Width ?? 0, resultHeight);

        var size = StiWpfAutoSizeTextHelper.Measure(dc, titleText, title.Font);
        resultHeight = Math.Max(resultHeight, size.Height);

        // The cap applies after the minimum, so a rectangle shorter than 25 yields a title height
        // below 25.
        if (rect.HasValue)
            resultHeight = Math.Min(resultHeight, rect.Value.Height);

        return new SizeD(size.Width, resultHeight);
    }

    /// <summary>
    /// Measures the size of the title in the passed rectangle.
    /// </summary>
    public static SizeD MeasureTitle(DrawingContext dc, RectangleD? rect, Font font, string titleText)
    {
        var resultHeight = 25d;

        if (string.IsNullOrWhiteSpace(titleText))
            return new SizeD(rect?.Width ?? 0, resultHeight);

        var size = StiWpfAutoSizeTextHelper.Measure(dc, titleText, font);
        resultHeight = Math.Max(resultHeight, size.Height);

        if (rect.HasValue)
            resultHeight = Math.Min(resultHeight, rect.Value.Height);

        return new SizeD(size.Width, resultHeight);
    }
    #endregion
}
