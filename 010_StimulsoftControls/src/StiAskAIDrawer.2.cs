/*
 * Draws a sparkle icon from two four-pointed stars: a large one filled with a 45-degree gradient
 * and a smaller solid one up and to its right. Each star's radius is multiplied by a factor the
 * caller passes in, so repeated calls with changing factors animate it. Both outlines come from
 * CreateFourPointStar. When not enabled, every star uses the disabled foreground; otherwise a dark
 * or light purple set is used.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    public static class StiAskAIDrawer
    {
        public static void DrawIcon(Graphics g, int x, int y, int size, float scale, 
            float smallScale, bool isDark, bool isEnabled)
        {
            // Drawing coordinates
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // The large star's center sits 42% across and 55% down the box. For x=0, y=0, size 13
            // and scale 1 that is (5.46, 7.15) with radius 7.8, so its tips reach past the box.
            var cx = x + size * 0.42f;
            var cy = y + size * 0.55f;

            // Primary sparkle
            float r = size * 0.6f * scale;
            Color c1 = !isEnabled ? StiUX.ButtonForegroundDisabled : isDark ? Color.FromArgb(170, 130, 255) : Color.FromArgb(130, 80, 220);
            Color c2 = !isEnabled ? StiUX.ButtonForegroundDisabled : isDark ? Color.FromArgb(130, 90, 240) : Color.FromArgb(90, 50, 200);

            // The gradient box matches the star's outer radius, so the color ramp spans tip to
            // tip.
            RectangleF boxStar = new RectangleF(cx - r, cy - r, r * 2, r * 2);

            using (var starPath = CreateFourPointStar(cx, cy, r))
            using (var brush = new LinearGradientBrush(boxStar, c1, c2, 45f))
                g.FillPath(brush, starPath);

            // Small sparkle
            float cx2 = x + size * 0.78f;
            float cy2 = y + size * 0.22f;
            float r2 = size * 0.276f * smallScale;
            Color c3 = !isEnabled ? StiUX.ButtonForegroundDisabled : isDark ? Color.FromArgb(190, 150, 255) : Color.FromArgb(150, 100, 235);

            using (var starPath2 = CreateFourPointStar(cx2, cy2, r2))
            using (var brush2 = new SolidBrush(c3))
                g.FillPath(brush2, starPath2);

            // This resets to Default, not to whatever mode the caller had before.
            g.SmoothingMode = SmoothingMode.Default;
        }

        public static GraphicsPath CreateFourPointStar(float cx, float cy, float radius)
        {
            GraphicsPath path = new GraphicsPath();

            float innerRadius = radius * 0.32f;
            double step = Math.PI / 2;
            const double offset = -(Math.PI / 2);
            var pts = new PointF[8];

            // Vertexes
            for (int i = 0; i < 8; i++)
            {
                // i/2 is integer division. Each even i puts an outer tip at -90°, 0°, 90° or 180°
                // (top, right, bottom, left on screen). The odd i after it puts an inner vertex
                // 45° further on, at 0.32 of the radius.
                double angle = step * (i / 2) + offset;

                if (i % 2 == 0)
                    pts[i] = new PointF(cx + radius * (float)Math.Cos(angle), cy + radius * (float)Math.Sin(angle));
                else
                {
                    double a2 = angle + Math.PI / 4;
                    pts[i] = new PointF(cx + innerRadius * (float)Math.Cos(a2), cy + innerRadius * (float)Math.Sin(a2));
                }
            }

            // The caller owns the returned path and must dispose it, as DrawIcon does.
            path.AddPolygon(pts);
            return path;
        }
    }
}
