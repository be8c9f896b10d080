using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Base.Context;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Draws one candlestick or stock: the line from high (top of the rectangle) to low (its bottom) and the body or
    /// ticks between the open and close places.
    /// </summary>
    public class StiFinancialSeriesElementGeom : StiSeriesElementGeom
    {
        public float Open { get; }

        public float Close { get; }

        public override void Draw(StiContext context)
        {
            var rect = ClientRectangle;
            var x = rect.X + rect.Width / 2;
            var falls = Close > Open;
            var line = new List<StiSegmentGeom> { new StiLineSegmentGeom(x, rect.Top, x, rect.Bottom) };

            if (Series is StiCandlestickSeries candle)
            {
                var pen = new StiPenGeom(falls ? candle.BorderColorNegative : candle.BorderColor, candle.BorderWidth);
                context.DrawPath(pen, line, rect);
                var body = new RectangleF(rect.X, System.Math.Min(Open, Close), rect.Width, System.Math.Max(1, System.Math.Abs(Open - Close)));
                context.FillRectangle(falls ? candle.BrushNegative : candle.Brush, body.X, body.Y, body.Width, body.Height, GetInteractionData(), Index);
                context.DrawRectangle(pen, body);
            }
            else if (Series is StiStockSeries stock)
            {
                var pen = new StiPenGeom(falls && stock.AllowApplyColorNegative ? stock.LineColorNegative : stock.LineColor, stock.LineWidth) { PenStyle = stock.LineStyle };
                line.Add(new StiLineSegmentGeom(rect.X, Open, x, Open));
                line.Add(new StiLineSegmentGeom(x, Close, rect.Right, Close));
                foreach (var segment in line)
                    context.DrawPath(pen, new List<StiSegmentGeom> { segment }, rect);
            }
        }

        public StiFinancialSeriesElementGeom(StiAreaGeom areaGeom, double value, int index, IStiSeries series, RectangleF clientRectangle, float open, float close)
            : base(areaGeom, value, index, series, clientRectangle, null)
        {
            this.Open = open;
            this.Close = close;
        }
    }
}
