using Stimulsoft.Form.Pdf.Export.Page;
using Stimulsoft.Form.Pdf.Export.Pen;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Export.Path
{
    /// <summary>
    /// A drawable polyline: with a pen it is stroked, with no pen it takes the fill colour instead.
    /// </summary>
    internal class StiPdfPathContent : StiPdfDraw
    {
        internal List<PointF> Points { get; set; } = new List<PointF>();

        internal Color FillColor { get; set; }

        internal StiPdfPen Pen { get; set; }

        private string GetPenStyleDashString(StiPenStyle style, decimal borderWidth)
        {
            // Dash lengths scale with pen width; for width 2, ds is 2 × 0.1 × 0.4 = 0.08, so
            // DashDot gives "[0.08 4.64] 0 d".
            var ds = borderWidth * 0.1m * 0.4m;
            string dashParams;

            switch (style)
            {
                case StiPenStyle.Solid:
                    dashParams = $"[] 0 d";
                    break;

                case StiPenStyle.Dot:
                    dashParams = $"[{ds} {ds * 58m}] 0 d";
                    break;

                case StiPenStyle.Dash:
                    dashParams = $"[{ds * 49.5m} {ds * 62m}] 0 d";
                    break;

                case StiPenStyle.DashDot:
                    dashParams = $"[{ds * 50m} {ds * 55m} {ds} {ds * 55m}] 0 d";
                    break;

                case StiPenStyle.DashDotDot:
                    dashParams = $"[{ds * 50m} {ds * 55m} {ds} {ds * 55m} {ds} {ds * 55m}] 0 d";
                    break;

                default:
                    // A new StiPenStyle value must get a case here, or the export throws.
                    throw new NotSupportedException($"{nameof(StiPenStyle)} \"{style}\" is not suppported. Was that case missed?");
            }

            return dashParams;
        }

        internal override void SaveToPageContent(StiPdfPage page, List<byte> data)
        {
            var prevCultureInfo = Thread.CurrentThread.CurrentCulture;
            // PDF operands need '.' as the decimal separator, so the culture is pinned to en-US
            // while numbers are formatted and restored at the end.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var pathContent = this;

            #region Линии
            if (pathContent.Pen != null)
            {
                // A zero or negative width writes nothing at all, not even a fill.
                if (pathContent.Pen.Width > 0)
                {
                    StiPdfUtils.AddTextLine("q", data);
                    StiPdfUtils.AddTextLine($"{pathContent.Pen.Width} w", data);
                    StiPdfUtils.AddTextLine(GetPenStyleDashString(pathContent.Pen.Style, pathContent.Pen.Width), data);
                    StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(pathContent.Pen.Color.R)} " +
                                            $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(pathContent.Pen.Color.G)} " +
                                            $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(pathContent.Pen.Color.B)} RG", data);

                    // The /GS{alpha}P state is defined by StiPdfGS only outside PDF/A-1, so it is
                    // referenced under the same condition; PDF/A-2 and 3 skip it here as well.
                    if (!(page.Document.PdfA1 || page.Document.PdfA2 || page.Document.PdfA3))
                        StiPdfUtils.AddTextLine($"/GS{pathContent.Pen.Color.A}P gs", data);

                    // Points must hold at least one entry, since the first one starts the subpath
                    // with "m".
                    StiPdfUtils.AddTextLine($"{pathContent.Points[0].X} {pathContent.Points[0].Y} m", data);

                    for (var i = 1; i < pathContent.Points.Count; i++)
                    {
                        StiPdfUtils.AddTextLine($"{pathContent.Points[i].X} {pathContent.Points[i].Y} l", data);
                    }

                    StiPdfUtils.AddTextLine("S", data);
                    StiPdfUtils.AddTextLine("Q", data);
                }
            }
            #endregion

            #region Заливки
            else
            {
                    // The fill colour is set with "rg" and its alpha with an N state, which
                    // StiPdfGS registers for every path's FillColor.
                    StiPdfUtils.AddTextLine("q", data);
                    StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(pathContent.FillColor.R)} " +
                                            $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(pathContent.FillColor.G)} " +
                                            $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(pathContent.FillColor.B)} rg", data);

                    if (!(page.Document.PdfA1 || page.Document.PdfA2 || page.Document.PdfA3))
                        StiPdfUtils.AddTextLine($"/GS{pathContent.FillColor.A}N gs", data);

                    StiPdfUtils.AddTextLine($"{pathContent.Points[0].X} {pathContent.Points[0].Y} m", data);

                    for (var i = 1; i < pathContent.Points.Count; i++)
                    {
                        StiPdfUtils.AddTextLine($"{pathContent.Points[i].X} {pathContent.Points[i].Y} l", data);
                    }

                    // The path is filled with "f" in this branch, between q and Q so the
                    // colour and state do not leak into later drawings.
                    StiPdfUtils.AddTextLine("f", data);
                    StiPdfUtils.AddTextLine("Q", data);
            }
            #endregion

            Thread.CurrentThread.CurrentCulture = prevCultureInfo;
        }
    }
}
