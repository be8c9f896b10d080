/*
 * Draws a two-star sparkle icon in a square area and builds the four-pointed star outline it uses.
 * DrawIcon puts a large gradient star low and to the left and a smaller solid star at the upper
 * right. It picks their colours from the enabled and dark-theme flags and takes a separate scale
 * for each star, so a caller can animate the two stars independently. Both stars come from
 * CreateFourPointStar, and DrawIcon disposes each path after filling it.
 */
using Stimulsoft.Base;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Stimulsoft.Controls;

#region StiAskAIDrawer
public static class StiAskAIDrawer
{
    /// <summary>
    /// Positions are fractions of size, measured from the (x, y) corner. The large star's radius is
    /// 0.60 × size × scale, so at size 13 and scale 1 it is 7.8. Centred at (x + 5.46, y + 7.15),
    /// the star spans 15.6 pixels and runs past the 13-pixel box on every side.
    /// </summary>
    public static void DrawIcon(Graphics g, int x, int y, int size, float scale, float smallScale, bool isDark, bool isEnabled)
    {
        g.SmoothingMode = SmoothingMode.AntiAlias;
        float starCx = x + size * 0.42f;
        float starCy = y + size * 0.55f;

        float r = size * 0.60f * scale;
        Color fill = !isEnabled
            ? Stimulsoft.Base.Drawing.StiUX.ButtonForegroundDisabled
            : isDark
                ? Color.FromArgb(170, 130, 255)
                : Color.FromArgb(130, 80, 220);
        Color endFill = !isEnabled
            ? Stimulsoft.Base.Drawing.StiUX.ButtonForegroundDisabled
            : isDark
                ? Color.FromArgb(130, 90, 240)
                : Color.FromArgb(90, 50, 200);

        // The gradient rectangle is the star's bounding square, so the 45° blend runs corner to
        // corner across the star.
        RectangleF bounds = new RectangleF(starCx - r, starCy - r, r * 2, r * 2);
        using (var starPath = CreateFourPointStar(starCx, starCy, r))
        using (var brush = new LinearGradientBrush(bounds, fill, endFill, 45f))
        {
            g.FillPath(brush, starPath);
        }

        float sparkleCx = x + size * 0.78f;
        float sparkleCy = y + size * 0.22f;
        float sparkleRadius = size * 0.276f * smallScale;
        Color sparkleColor = !isEnabled
            ? Stimulsoft.Base.Drawing.StiUX.ButtonForegroundDisabled
            : isDark
                ? Color.FromArgb(190, 150, 255)
                : Color.FromArgb(150, 100, 235);
        using (var sparklePath = StiAskAIDrawer.CreateFourPointStar(sparkleCx, sparkleCy, sparkleRadius))
        using (var sparkleBrush = new SolidBrush(sparkleColor))
        {
            g.FillPath(sparkleBrush, sparklePath);
        }

        // Smoothing is set to None afterwards, not restored to the mode the caller had.
        g.SmoothingMode = SmoothingMode.None;
    }

    public static GraphicsPath CreateFourPointStar(float cx, float cy, float radius)
    {
        var path = new GraphicsPath();

        // Thin inverted-diamond: sharp outer vertices, narrow inner concave dips
        float innerR = radius * 0.32f;

        var pts = new PointF[8];
        for (int i = 0; i < 8; i++)
        {
            // i / 2 is integer division, so each pair of points shares a base angle. Outer
            // vertices fall at -90°, 0°, 90° and 180° (top, right, bottom, left on screen), each
            // followed by a dip 45° further on, which gives eight points in order around the
            // centre.
            double angle = Math.PI * (i / 2) / 2.0 - Math.PI / 2.0;
            if (i % 2 == 0)
            {
                // Outer vertex — sharp
                pts[i] = new PointF(
                    (float)(cx + radius * Math.Cos(angle)),
                    (float)(cy + radius * Math.Sin(angle)));
            }
            else
            {
                // Inner concave dip — between outer vertices, pointing toward center
                double dipAngle = angle + Math.PI / 4.0;
                pts[i] = new PointF(
                    (float)(cx + innerR * Math.Cos(dipAngle)),
                    (float)(cy + innerR * Math.Sin(dipAngle)));
            }
        }

        path.AddPolygon(pts);
        // The caller owns the returned path and must dispose it.
        return path;
    }
}
#endregion StiAskAIDrawer
