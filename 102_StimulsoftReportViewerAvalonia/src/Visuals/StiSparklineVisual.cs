/*
 * Builds the Avalonia visual for a sparkline. It draws the component's fetched values with one of
 * the shared sparkline cell painters into a context backed by this visual, then draws the
 * component border. Areas under one unit wide or high are skipped entirely.
 */
using Avalonia;
using Avalonia.Controls;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Viewer.Avalonia.Visuals.Context;
using System;
using System.Linq;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals;

internal sealed class StiSparklineVisual : StiComponentVisual
{
    private StiSparkline comp;

    #region Methods
    private void DrawSparkline()
    {
        // The painter calls below draw into this context. Render at the end receives the same
        // rectangle the painters used.
        var context = new StiContext(new StiAvaloniaContextPainter(this), false, true, comp.IsPrinting, 1);
        var values = comp.FetchValues();
        var positiveColor = comp.PositiveColor;
        var negativeColor = comp.NegativeColor;
        // A named component style replaces both colours only when the first style with that name
        // is an indicator style. If no style matches, or the match is of another style type, the
        // component's own colours stay.
        if (!string.IsNullOrEmpty(comp.ComponentStyle))
        {
            var style = comp.Report.Styles.ToList().FirstOrDefault(x => x.Name == comp.ComponentStyle) as StiIndicatorStyle;
            if (style != null)
            {
                positiveColor = style.PositiveColor;
                negativeColor = style.NegativeColor;
            }
        }

        var rect = new RectangleD(rectComp.X, rectComp.Y, rectComp.Width, rectComp.Height);
        float scale = 1;

        switch (comp.Type)
        {
            case StiSparklineType.Column:
                StiColumnSparklinesCellPainter.Draw(context, rect, values, positiveColor, negativeColor);
                break;

            // Line and Area share one painter and differ only in the boolean after the colour,
            // which is true for Area; scale stays 1 for both.
            case StiSparklineType.Line:
                StiLineSparklinesCellPainter.Draw(context, rect, values, scale, positiveColor, false, comp.ShowFirstLastPoints,
                    comp.ShowHighLowPoints);
                break;

            case StiSparklineType.Area:
                StiLineSparklinesCellPainter.Draw(context, rect, values, scale, positiveColor, true, comp.ShowFirstLastPoints,
                    comp.ShowHighLowPoints);
                break;

            case StiSparklineType.WinLoss:
                StiWinLossSparklinesCellPainter.Draw(context, rect, values, positiveColor, negativeColor);
                break;

            // An unknown sparkline type throws out of the constructor, so no visual is created.
            default:
                throw new NotSupportedException(comp.Type.ToString());
        }

        context.Render(rect.ToRectangleF());
    }
    #endregion

    public StiSparklineVisual(StiPageVisual pageVisual, StiSparkline comp) : base(pageVisual, comp)
    {
        this.comp = comp;
        InitSize(comp, StiMargins.Empty);
        IsHitTestVisible = false;

        if (rectComp.Width < 1 || rectComp.Height < 1)
            return;

        DrawSparkline();
        DrawBorder(comp);
    }
}
