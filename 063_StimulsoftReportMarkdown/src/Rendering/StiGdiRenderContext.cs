using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;

namespace Stimulsoft.Report.Markdown.Rendering;

/// <summary>
/// GDI+ drawing and measuring surface. Fonts are made in points, so all sizes come out in the
/// units of the Graphics. Text is measured and drawn with the typographic format, so runs placed
/// one after another by their measured widths join without gaps.
/// </summary>
public sealed class StiGdiRenderContext : IStiRenderContext
{
    #region Fields
    private readonly Graphics graphics;

    /// <summary>
    /// The 1x1 bitmap behind a measure-only context; null when the Graphics is the caller's.
    /// </summary>
    private readonly Bitmap bitmap;

    private readonly Dictionary<string, Font> fonts = new Dictionary<string, Font>();

    private readonly StringFormat format;
    #endregion

    #region Properties
    public float Dpi => graphics.DpiY;
    #endregion

    #region Methods
    public SizeF MeasureText(string text, StiFontSpec font)
    {
        if (string.IsNullOrEmpty(text))
            return SizeF.Empty;

        return graphics.MeasureString(text, GetFont(font), PointF.Empty, format);
    }

    public float GetLineHeight(StiFontSpec font)
    {
        return GetFont(font).GetHeight(graphics);
    }

    public float GetFontAscent(StiFontSpec font)
    {
        var gdiFont = GetFont(font);
        var family = gdiFont.FontFamily;
        return gdiFont.GetHeight(graphics) * family.GetCellAscent(gdiFont.Style) / family.GetLineSpacing(gdiFont.Style);
    }

    public float GetFontDescent(StiFontSpec font)
    {
        var gdiFont = GetFont(font);
        var family = gdiFont.FontFamily;
        return gdiFont.GetHeight(graphics) * family.GetCellDescent(gdiFont.Style) / family.GetLineSpacing(gdiFont.Style);
    }

    public void FillRect(float x, float y, float w, float h, Color color)
    {
        if (w <= 0 || h <= 0 || color.A == 0)
            return;

        using (var brush = new SolidBrush(color))
            graphics.FillRectangle(brush, x, y, w, h);
    }

    /// <summary>
    /// The text cell (ascent plus descent) is centred vertically in the box, so the baseline lies
    /// (ascent - descent) / 2 below the box middle, as the line blocks expect.
    /// </summary>
    public void DrawText(string text, StiFontSpec font, Color color, float x, float y, float w, float h,
        bool rightAlign = false)
    {
        if (string.IsNullOrEmpty(text) || color.A == 0)
            return;

        var gdiFont = GetFont(font);
        var cellHeight = GetFontAscent(font) + GetFontDescent(font);
        var top = y + (h - cellHeight) / 2f;
        var left = rightAlign
            ? x + w - graphics.MeasureString(text, gdiFont, PointF.Empty, format).Width
            : x;

        using (var brush = new SolidBrush(color))
            graphics.DrawString(text, gdiFont, brush, left, top, format);
    }

    public void DrawLine(float x1, float y1, float x2, float y2, Color color, float thickness)
    {
        if (thickness <= 0 || color.A == 0)
            return;

        using (var pen = new Pen(color, thickness))
            graphics.DrawLine(pen, x1, y1, x2, y2);
    }

    public void DrawRect(float x, float y, float w, float h, Color color)
    {
        if (w <= 0 || h <= 0 || color.A == 0)
            return;

        using (var pen = new Pen(color, 1f))
            graphics.DrawRectangle(pen, x, y, w, h);
    }

    /// <summary>
    /// An image that cannot be loaded is drawn as a gray outline of its bounds.
    /// </summary>
    public void DrawImage(string source, float x, float y, float w, float h)
    {
        if (w <= 0 || h <= 0)
            return;

        var image = StiImageCache.GetImage(source, Math.Max(1, (int)Math.Ceiling(w)), Math.Max(1, (int)Math.Ceiling(h)));
        if (image == null)
        {
            DrawRect(x, y, w, h, Color.Gray);
            return;
        }

        graphics.DrawImage(image, new RectangleF(x, y, w, h));
    }

    /// <summary>
    /// One GDI font per family, size, bold and italic, e.g. "Segoe UI|12|True|False".
    /// </summary>
    private Font GetFont(StiFontSpec spec)
    {
        var key = spec.Family + "|" + spec.SizePt.ToString(CultureInfo.InvariantCulture) + "|" + spec.Bold + "|" + spec.Italic;
        if (fonts.TryGetValue(key, out var font))
            return font;

        var style = FontStyle.Regular;
        if (spec.Bold)
            style |= FontStyle.Bold;
        if (spec.Italic)
            style |= FontStyle.Italic;

        font = new Font(spec.Family, spec.SizePt, style, GraphicsUnit.Point);
        fonts.Add(key, font);
        return font;
    }

    /// <summary>
    /// Releases the fonts and the format; the Graphics is released only when this context made it.
    /// </summary>
    public void Dispose()
    {
        foreach (var font in fonts.Values)
            font.Dispose();

        fonts.Clear();
        format.Dispose();

        if (bitmap != null)
        {
            graphics.Dispose();
            bitmap.Dispose();
        }
    }
    #endregion

    #region Methods.Static
    private static StringFormat CreateFormat()
    {
        var format = (StringFormat)StringFormat.GenericTypographic.Clone();
        // Trailing spaces are part of the word tokens the layout measures.
        format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap | StringFormatFlags.NoClip;
        return format;
    }
    #endregion

    /// <summary>
    /// A measure-only context on a 1x1 bitmap, so sizes come out in 96 DPI pixels.
    /// </summary>
    public StiGdiRenderContext()
    {
        bitmap = new Bitmap(1, 1);
        bitmap.SetResolution(96f, 96f);
        graphics = Graphics.FromImage(bitmap);
        graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        format = CreateFormat();
    }

    /// <summary>
    /// Draws on the caller's Graphics, which stays the caller's to dispose.
    /// </summary>
    public StiGdiRenderContext(Graphics graphics)
    {
        this.graphics = graphics;
        format = CreateFormat();
    }
}
