using Stimulsoft.Base;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Intellisense;

/// <summary>
/// Popup chrome with rounded corners. Corners are clipped with a GraphicsPath
/// region and the border stroked on top.
/// </summary>
internal static class StiPopupRounding
{
    /// <summary>
    /// Never below 1, so scaling cannot produce a zero radius or border.
    /// </summary>
    public static int Radius => Math.Max(1, StiScale.XXI(3));
    public static int BorderThickness => Math.Max(1, StiScale.XXI(1));

    public static void ApplyRegion(Form form)
    {
        if (form == null || form.Width <= 0 || form.Height <= 0)
            return;

        using (var path = CreateRoundedPath(new RectangleF(0, 0, form.Width, form.Height), Radius))
        {
            // The previous region is released here before being replaced.
            form.Region?.Dispose();
            form.Region = new Region(path);
        }
    }

    /// <summary>
    /// Stroke a rounded border inset by half the pen width so the border sits
    /// fully inside the window's clipping region.
    /// </summary>
    public static void DrawBorder(Graphics g, int width, int height, Color color)
    {
        var thickness = BorderThickness;
        var inset = thickness / 2f;
        // Insetting by half the pen keeps the whole stroke inside the region. With thickness 2,
        // the path runs at 1, and the pen covers 0 to 2. The radius shrinks by the same inset so
        // the curve follows the clipped corner.
        var rect = new RectangleF(inset, inset, width - thickness, height - thickness);

        using (var path = CreateRoundedPath(rect, Radius - inset))
        using (var pen = new Pen(color, thickness))
        {
            var oldSmoothing = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.DrawPath(pen, path);
            // Restores the caller's smoothing mode.
            g.SmoothingMode = oldSmoothing;
        }
    }

    public static GraphicsPath CreateRoundedPath(RectangleF bounds, float radius)
    {
        var path = new GraphicsPath();
        // arc is the corner diameter. A radius of 0 or less, or corners that do not fit, give a
        // plain rectangle; radius 3 means arc 6, so a bounds 6 wide is drawn square.
        var arc = Math.Max(1f, radius) * 2f;

        if (radius <= 0 || arc >= bounds.Width || arc >= bounds.Height)
        {
            path.AddRectangle(bounds);
            return path;
        }

        // The arcs run clockwise from the top-left corner. Straight edges join consecutive arcs,
        // and CloseFigure adds the left edge.
        path.AddArc(bounds.X, bounds.Y, arc, arc, 180, 90);
        path.AddArc(bounds.Right - arc, bounds.Y, arc, arc, 270, 90);
        path.AddArc(bounds.Right - arc, bounds.Bottom - arc, arc, arc, 0, 90);
        path.AddArc(bounds.X, bounds.Bottom - arc, arc, arc, 90, 90);
        path.CloseFigure();

        return path;
    }
}
