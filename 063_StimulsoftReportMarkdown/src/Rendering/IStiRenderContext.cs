/*
 * Drawing surface used by blocks to measure fonts and text and to draw rectangles, lines, text and
 * images in float coordinates; it is disposable.
 */
using System;
using System.Drawing;

namespace Stimulsoft.Report.Markdown.Rendering;

public interface IStiRenderContext : IDisposable
{
    float Dpi { get; }

    SizeF MeasureText(string text, StiFontSpec font);

    float GetLineHeight(StiFontSpec font);

    float GetFontAscent(StiFontSpec font);

    float GetFontDescent(StiFontSpec font);

    void FillRect(float x, float y, float w, float h, Color color);

    void DrawText(string text, StiFontSpec font, Color color, float x, float y, float w, float h,
        bool rightAlign = false);

    void DrawLine(float x1, float y1, float x2, float y2, Color color, float thickness);

    void DrawRect(float x, float y, float w, float h, Color color);

    void DrawImage(string source, float x, float y, float w, float h);
}
