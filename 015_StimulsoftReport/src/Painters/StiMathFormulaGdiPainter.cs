using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the math formula: the background, the formula typeset from the top left (the LaTeX of the template
    /// in the designer, the formula with the values of its expressions in a rendered report), then the border.
    /// </summary>
    public class StiMathFormulaGdiPainter : StiComponentGdiPainter
    {
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            if (!(e.Context is Graphics))
                throw new Exception("StiGdiPainter can work only with System.Drawing.Graphics context!");

            var formula = (StiMathFormula)component;
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && (formula.Border == null || !formula.Border.Topmost))
                return;

            if (e.DrawBorderFormatting)
                formula.InvokePainting(formula, e);

            var rect = formula.GetPaintRectangle();
            if (!e.Cancel && rect.Width > 0 && rect.Height > 0 && (e.ClipRectangle.IsEmpty || rect.IntersectsWith(e.ClipRectangle)))
            {
                var g = e.Graphics;
                var zoom = formula.Page != null ? (float)formula.Page.Zoom : 1f;
                if (e.DrawBorderFormatting)
                {
                    StiDrawing.FillRectangle(g, formula.Brush, rect);

                    var latex = formula.IsDesigning ? formula.LaTexExpression : formula.Value ?? formula.LaTexExpression;
                    if (!string.IsNullOrEmpty(latex))
                    {
                        var state = g.Save();
                        g.SetClip(rect.ToRectangleF(), CombineMode.Intersect);
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        using (var brush = StiBrush.GetBrush(formula.TextBrush, rect.ToRectangleF()))
                        {
                            StiMathFormulaLayout.Draw(g, latex, formula.Font, zoom, brush, rect.ToRectangleF());
                        }
                        g.Restore(state);
                    }
                }
                PaintBorder(formula, g, rect.ToRectangleF(), zoom, e.DrawBorderFormatting, e.DrawTopmostBorderSides);
            }

            e.Cancel = false;
            if (e.DrawBorderFormatting)
                formula.InvokePainted(formula, e);
        }
    }
}
