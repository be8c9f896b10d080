using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    /// <summary>
    /// The content stream of one page: background first, then each drawing in ObjectDrawings order.
    /// </summary>
    internal class StiPdfContents : StiPdfObject
    {
        internal StiPdfPage Page { get; set; }

        internal List<byte> Save()
        {
            var prevCultureInfo = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            var resultData = new List<byte>();
            var data = new List<byte>();

            // Line cap style 2, projecting square caps, for every stroke on the page.
            StiPdfUtils.AddTextLine("2 J", data);
           
            //Рисуем бэкграунд с дефолтным цветом белый
            StiPdfUtils.AddTextLine("1 1 1 rg", data);
           
            // GS00N sets fill alpha to 0, so the default white background is not visible; the rule
            // uses PdfA1 only, matching where StiPdfGS defines these states.
            if(!Page.Document.PdfA1)
                StiPdfUtils.AddTextLine("/GS00N gs", data);
            
            // A fully transparent background is skipped; any other alpha fills the whole page
            // rectangle with its own N state.
            if (Page.BackgroundColor.A > 0)
            {
                StiPdfUtils.AddTextLine($"{StiPdfUtils.ConvertTransparancyAndColorToBinary(Page.BackgroundColor.R)} " +
                                        $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(Page.BackgroundColor.G)} " +
                                        $"{StiPdfUtils.ConvertTransparancyAndColorToBinary(Page.BackgroundColor.B)} rg", data);
                
                if (!Page.Document.PdfA1)
                    StiPdfUtils.AddTextLine($"/GS{Page.BackgroundColor.A}N gs", data);
                //Рисуем бэкграунд
                StiPdfUtils.AddTextLine($"0 0 {Math.Round(Page.Width, 4)} {Math.Round(Page.Height, 4)} re f", data);
            }

            foreach (StiPdfDraw pageContent in Page.ObjectDrawings)
            {
                pageContent.SaveToPageContent(Page, data);
            }

            StiPdfUtils.AddStartObject(ID, resultData);
            StiPdfUtils.AddStart(resultData);

            if (Page.Document.IsCompressed)
            {
                var ms = StiPdfUtils.MakePdfDeflateStream(data);
                // The {0} placeholder receives the compressed length and the trailing /Length1 the
                // uncompressed one.
                StiPdfUtils.StoreMemoryStream2(resultData, ms.ToArray(), "/Length {0} /Filter [/FlateDecode] /Length1 " + data.ToArray().Length);
            }
            else
            {
                StiPdfUtils.StoreMemoryStream2(resultData, data.ToArray(), "/Filter [] /Length " + data.ToArray().Length);
            }

            StiPdfUtils.AddTextLine("", resultData);
            StiPdfUtils.AddTextLine("endstream", resultData);
            StiPdfUtils.AddEndObject(resultData);
            Thread.CurrentThread.CurrentCulture = prevCultureInfo;
            StartByte = resultData.Count;
            return resultData;
        }

        internal StiPdfContents(StiPdfPage page)
        {
            Page = page;
        }
    }
}
