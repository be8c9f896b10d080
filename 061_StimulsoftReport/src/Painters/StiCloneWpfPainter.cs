/*
 * Draws a clone component on a WPF DrawingContext, but only while the report is being designed.
 * Paint checks the pass flags and the context type, then raises the Painting event, whose handler
 * can cancel the drawing. If not cancelled, it draws the fill, the centered name, markers, a
 * dashed frame, the border, and event and condition indicators on one rectangle. It then clears
 * Cancel and raises Painted.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Globalization;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Overrides only Paint; everything else comes from the container painter.
    /// </summary>
    public class StiCloneWpfPainter : StiContainerWpfPainter
    {
        #region StiWpfPainter
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            StiClone clone = component as StiClone;

            // A pass that draws only topmost border sides, without formatting, has nothing to draw
            // for a clone whose border is not topmost.
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && (!clone.Border.Topmost)) return;
            if (!(e.Context is System.Windows.Media.DrawingContext)) throw new System.Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            #region InvokePainting
            // Painting and Painted are raised only in the formatting pass, so border-only passes
            // do not fire them again.
            if (e.DrawBorderFormatting)
                clone.InvokePainting(clone, e);
            #endregion

            if (!e.Cancel)
            {
                DrawingContext dc = e.Context as DrawingContext;

                // At run time nothing is drawn here, though the events still fire.
                if (clone.IsDesigning)
                {
                    #region Region Paint
                    // The rectangle is converted once, and every later step draws into this same
                    // WPF rectangle.
                    var rect = clone.GetPaintRectangle(true, false);
                    var rectPaint = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);

                    #region Fill
                    if (e.DrawBorderFormatting)
                    {
                        // A transparent solid brush with FillComponent enabled gets a light gray
                        // fill at alpha 150 instead, so the empty area stays visible in the
                        // designer.
                        if ((clone.Brush is StiSolidBrush) && (((StiSolidBrush)clone.Brush).Color == System.Drawing.Color.Transparent) &&
                            clone.Report.Info.FillComponent && clone.IsDesigning)
                        {
                            StiWpfDrawing.DrawRectangle(dc, new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb((byte)150, (byte)245, (byte)245, (byte)245)), null, rectPaint);
                        }
                        else
                            StiWpfDrawing.DrawRectangle(dc, clone.Brush.ToWpfBrush(false), null, rectPaint);
                    }
                    #endregion

                    #region Text
                    if (e.DrawBorderFormatting)
                    {
                        var formattedText =
                            new FormattedText(
                            clone.Name,
                            CultureInfo.InvariantCulture,
                            FlowDirection.LeftToRight,
                            new Typeface("Segoe UI"),
                            15,
                            new SolidColorBrush(Color.FromRgb(146, 146, 146)), StiScaleUI.Factor)
                            {
                                // Limiting the width to the rectangle wraps a long name inside it,
                                // and centers it horizontally.
                                MaxTextWidth = rectPaint.Width,
                                TextAlignment = TextAlignment.Center
                            };

                        // Centers vertically: with a rectangle 100 high and text 20 high, the text
                        // starts 40 below the top.
                        var point = new Point(rectPaint.Left, rectPaint.Top + ((rectPaint.Height - formattedText.Height) / 2));
                        dc.DrawText(formattedText, point);
                    }
                    #endregion

                    #region Draw Text Markers
                    // Markers are skipped while highlighted, or when all four border sides are
                    // set, since the full border already outlines the component.
                    if (e.DrawBorderFormatting && (clone.HighlightState == StiHighlightState.None) && (clone.Border.Side != (StiBorderSides.Left | StiBorderSides.Top | StiBorderSides.Right | StiBorderSides.Bottom)))
                    {
                        PaintMarkers(clone, dc, rectPaint);
                    }
                    #endregion

                    #region DesignFrames
                    // With no border sides, a gray dashed frame still shows the bounds.
                    if ((clone.Border.Side == StiBorderSides.None) && clone.IsDesigning && e.DrawBorderFormatting)
                    {
                        var pen = new System.Windows.Media.Pen(new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(128, 128, 128)), 1)
                        {
                            DashStyle = System.Windows.Media.DashStyles.Dash
                        };

                        StiWpfDrawing.DrawRectangle(dc, null, pen, rectPaint);
                    }
                    #endregion

                    #region PaintBorder
                    if (clone.HighlightState == StiHighlightState.None)
                    {
                        // Sides are drawn in the topmost pass, or in any pass for a border that is
                        // not topmost.
                        PaintBorder(clone, dc, rectPaint, e.DrawBorderFormatting, e.DrawTopmostBorderSides || !clone.Border.Topmost);
                    }
                    #endregion

                    #region PaintEvents & Conditions
                    if (e.DrawBorderFormatting)
                    {
                        PaintEvents(clone, dc, rectPaint);
                        PaintConditions(clone, dc, rectPaint);
                    }
                    #endregion

                    #endregion
                }
            }
            // Cleared after drawing so a cancel set by the Painting handler does not carry into
            // the Painted handler.
            e.Cancel = false;

            #region InvokePainted
            if (e.DrawBorderFormatting)
                clone.InvokePainted(clone, e);
            #endregion
        }
        #endregion
    }
}
