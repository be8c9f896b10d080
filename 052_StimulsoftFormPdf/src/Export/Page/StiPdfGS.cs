using Stimulsoft.Form.Pdf.Export.Document;
using Stimulsoft.Form.Pdf.Export.Object;
using Stimulsoft.Form.Pdf.Export.Path;
using Stimulsoft.Form.Pdf.Export.Text;
using Stimulsoft.Form.Pdf.Export.Utils;
using Stimulsoft.Form.Pdf.Export.Watermark;
using Stimulsoft.Form.Pdf.Export.Image;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Stimulsoft.Form.Pdf.Export.Page
{
    /// <summary>
    /// The ExtGState resource dictionary holding one named alpha state per distinct alpha value
    /// used in the document.
    /// </summary>
    internal class StiPdfGS : StiPdfDocumentObject
    {
        internal List<byte> Save()
        {
            var data = new List<byte>();
            var alphaList = new List<byte>();
            var alphaListPathContent = new List<byte>();

            StiPdfUtils.AddStartObject(ID, data);
            StiPdfUtils.AddStart(data);
            
            if(!Document.PdfA1)
            {
                // Fixed states for alpha 0 and 1: S sets stroke alpha (CA), N sets fill alpha
                // (ca).
                StiPdfUtils.AddTextLine("/GS00S <</Type /ExtGState /BM /Normal /CA 0>>", data);
                StiPdfUtils.AddTextLine("/GS00N <</Type /ExtGState /BM /Normal /ca 0>>", data);
                StiPdfUtils.AddTextLine("/GSFFS <</Type /ExtGState /BM /Normal /CA 1>>", data);
                StiPdfUtils.AddTextLine("/GSFFN <</Type /ExtGState /BM /Normal /ca 1>>", data);

                var prevCultureInfo = Thread.CurrentThread.CurrentCulture;
                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

                foreach (StiPdfPage page in Document.Pages)
                {
                    // Names are built from the raw byte, so alpha 128 gives /GS128S and /GS128N,
                    // each defined once via alphaList.
                    if (ValueChecker(alphaList, page.BackgroundColor.A))
                    {
                        StiPdfUtils.AddTextLine($"/GS{page.BackgroundColor.A}S <</Type /ExtGState /BM /Normal /CA {StiPdfUtils.ConvertTransparancyAndColorToBinary(page.BackgroundColor.A)}>>", data);
                        StiPdfUtils.AddTextLine($"/GS{page.BackgroundColor.A}N <</Type /ExtGState /BM /Normal /ca {StiPdfUtils.ConvertTransparancyAndColorToBinary(page.BackgroundColor.A)}>>", data);
                        alphaList.Add(page.BackgroundColor.A);
                    }

                    foreach (StiPdfDraw pageContent in page.ObjectDrawings)
                    {
                        var rectContent = pageContent as StiPdfRectangleDraw;

                        if (rectContent != null)
                        {
                            if (ValueChecker(alphaList, rectContent.FillColor.A))
                            {
                                StiPdfUtils.AddTextLine($"/GS{rectContent.FillColor.A}S <</Type /ExtGState /BM /Normal /CA {StiPdfUtils.ConvertTransparancyAndColorToBinary(rectContent.FillColor.A)}>>", data);
                                StiPdfUtils.AddTextLine($"/GS{rectContent.FillColor.A}N <</Type /ExtGState /BM /Normal /ca {StiPdfUtils.ConvertTransparancyAndColorToBinary(rectContent.FillColor.A)}>>", data);
                                alphaList.Add(rectContent.FillColor.A);
                            }
                        }

                        var pathContent = pageContent as StiPdfPathContent;

                        if (pathContent != null)
                        {
                            if (ValueChecker(alphaList, pathContent.FillColor.A))
                            {
                                StiPdfUtils.AddTextLine($"/GS{pathContent.FillColor.A}S <</Type /ExtGState /BM /Normal /CA {StiPdfUtils.ConvertTransparancyAndColorToBinary(pathContent.FillColor.A)}>>", data);
                                StiPdfUtils.AddTextLine($"/GS{pathContent.FillColor.A}N <</Type /ExtGState /BM /Normal /ca {StiPdfUtils.ConvertTransparancyAndColorToBinary(pathContent.FillColor.A)}>>", data);
                                alphaList.Add(pathContent.FillColor.A);
                            }
                        }

                        var textContent = pageContent as StiPdfText;

                        if (textContent != null)
                        {
                            if (ValueChecker(alphaList, textContent.TextColor.A))
                            {
                                StiPdfUtils.AddTextLine($"/GS{textContent.TextColor.A}S <</Type /ExtGState /BM /Normal /CA {StiPdfUtils.ConvertTransparancyAndColorToBinary(textContent.TextColor.A)}>>", data);
                                StiPdfUtils.AddTextLine($"/GS{textContent.TextColor.A}N <</Type /ExtGState /BM /Normal /ca {StiPdfUtils.ConvertTransparancyAndColorToBinary(textContent.TextColor.A)}>>", data);
                                alphaList.Add(textContent.TextColor.A);
                            }
                        }

                        var imageContent = pageContent as StiPdfImage;

                        if (imageContent != null)
                        {
                            // Transparency is cast to byte for the duplicate check, so it is
                            // expected to lie in 0 to 255.
                            if (ValueChecker(alphaList, (byte)imageContent.Transparency))
                            {
                                StiPdfUtils.AddTextLine($"/GS{imageContent.Transparency}S <</Type /ExtGState /BM /Normal /CA {StiPdfUtils.ConvertTransparancyAndColorToBinary(imageContent.Transparency)}>>", data);
                                StiPdfUtils.AddTextLine($"/GS{imageContent.Transparency}N <</Type /ExtGState /BM /Normal /ca {StiPdfUtils.ConvertTransparancyAndColorToBinary(imageContent.Transparency)}>>", data);
                                alphaList.Add((byte)imageContent.Transparency);
                            }
                        }

                        var waterMarkContent = pageContent as StiPdfWatermark;

                        if (waterMarkContent != null)
                        {
                            if (ValueChecker(alphaList, (byte)waterMarkContent.Transparency))
                            {
                                StiPdfUtils.AddTextLine($"/GS{waterMarkContent.Transparency}S <</Type /ExtGState /BM /Normal /CA {StiPdfUtils.ConvertTransparancyAndColorToBinary(waterMarkContent.Transparency)}>>", data);
                                StiPdfUtils.AddTextLine($"/GS{waterMarkContent.Transparency}N <</Type /ExtGState /BM /Normal /ca {StiPdfUtils.ConvertTransparancyAndColorToBinary(waterMarkContent.Transparency)}>>", data);
                                alphaList.Add((byte)waterMarkContent.Transparency);
                            }
                        }

                        // Pen states have their own list, because the P suffix names a different
                        // entry from S and N for the same alpha.
                        if (pathContent != null && pathContent.Pen != null)
                        {
                            if (ValueChecker(alphaListPathContent, pathContent.Pen.Color.A))
                            {
                                // /AIS false makes CA and ca read as constant alpha, not as shape
                                // values; both get the pen alpha.
                                StiPdfUtils.AddTextLine($"/GS{pathContent.Pen.Color.A}P <</Type /ExtGState /AIS false " +
                                                        $"/CA {StiPdfUtils.ConvertTransparancyAndColorToBinary(pathContent.Pen.Color.A)} " +
                                                        $"/ca {StiPdfUtils.ConvertTransparancyAndColorToBinary(pathContent.Pen.Color.A)}>>", data);
                                alphaListPathContent.Add(pathContent.Pen.Color.A);
                            }
                        }
                    }
                }

                Thread.CurrentThread.CurrentCulture = prevCultureInfo;
            }
            
            StiPdfUtils.AddEnd(data);
            StiPdfUtils.AddEndObject(data);
            StartByte = data.Count;
            return data;
        }

        /// <summary>
        /// Returns true when value is not yet in collection, meaning its states still need writing.
        /// </summary>
        internal bool ValueChecker(List<byte> collection, byte value)
        {
            bool addTrasparancy = true;
            foreach (byte item in collection)
            {
                if (item == value) addTrasparancy = false;
            }
            
            return addTrasparancy;
        }

        internal StiPdfGS(StiPdfDocument document) : base(document)
        {
        }
    }
}
