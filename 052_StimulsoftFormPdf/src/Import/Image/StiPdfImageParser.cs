using Stimulsoft.Base;
using Stimulsoft.Form.Pdf.Import.Document;
using Stimulsoft.Form.Pdf.Import.Elements;
using Stimulsoft.Form.Pdf.Import.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;

namespace Stimulsoft.Form.Pdf.Import.Image
{
    internal class StiPdfImageParser
    {
        #region Methods
        internal static StiPdfImportImageElement ImageParser(StiPdfImportDocument document, byte[] pdfBytes, List<StiPdfImportObject> objects, StiPdfImportObject element)
        {
            StiPdfImportImageElement image = new StiPdfImportImageElement();

            StiPdfImportUtils.GeometryFinder(element, image);
            StiPdfImportUtils.TooltipFinder(element, image);
            StiPdfImportUtils.NameFinder(element, image);
            StiPdfImportUtils.VisibilityFinder(element, image);

            string useForOjectConnect = element.Properties["I"] as string;
            int xObj = int.Parse(useForOjectConnect.Split(' ')[0]);
            StiPdfImportObject xObjThis = StiPdfImportUtils.GetObjById(objects, xObj);
            int objectID = 0;

            // The loop does not stop at a match, so when several XObject lines occur the last one
            // wins, and objectID stays 0 if none is found. The id is the second token of the next
            // line for the inline form, or of the line two further down when << stands on its own
            // line.
            for (int ri = 0; ri < xObjThis.StringLines.Count; ri++)
            {
                if (xObjThis.StringLines[ri] == "/XObject <<")
                    objectID = int.Parse(xObjThis.StringLines[ri + 1].Split(' ')[1]);

                else if (xObjThis.StringLines[ri] == "/XObject")
                    objectID = int.Parse(xObjThis.StringLines[ri + 2].Split(' ')[1]);
            }

            StiPdfImportObject fX = StiPdfImportUtils.GetObjById(objects, objectID);

            List<byte> picture = new List<byte>();
            decimal pdfXObjWidth = decimal.Parse(fX.Properties["Width"] as string, CultureInfo.InvariantCulture);
            decimal pdfXObjHeight = decimal.Parse(fX.Properties["Height"] as string, CultureInfo.InvariantCulture);
            // Width and Height are parsed as decimals and truncated to int, so 120.7 gives a
            // 120-pixel bitmap. PicturePreparation gets this blank bitmap unless a stream is
            // decoded below.
            Bitmap pdfXob_Picture = new Bitmap((int)pdfXObjWidth, (int)pdfXObjHeight);
                


            if (document.isObjStreamHere)
            {
                int numberForPicture = int.Parse(fX.Properties["Length"] as string, CultureInfo.InvariantCulture);
                // Streams are matched only by a byte count equal to Length. Each stream of that
                // length is appended to picture and decoded, so two same-length streams give
                // concatenated bytes and the later bitmap.
                foreach (byte[] currentStream in document.streamsInBytes)
                {
                    if (currentStream.Length == numberForPicture)
                    {
                        using (Stream memoryStream = new MemoryStream(currentStream))
                        {
                            // FromStream decodes the raw stream as an image file format; a stream
                            // it cannot decode throws here.
                            System.Drawing.Image bm = System.Drawing.Image.FromStream(memoryStream);
                            pdfXob_Picture = new Bitmap(bm);
                        }
                        foreach (byte b in currentStream)
                        {
                            picture.Add(b);
                        }
                    }
                }
            }
            else
            {
                int needLengthForThisPicture = int.Parse(fX.Properties["Length"] as string, CultureInfo.InvariantCulture);
                foreach (StiPdfImportObject pdfTable in objects)
                {
                    // Every xref object found is processed, and the last one decides picture.
                    if (pdfTable.Type == "xref")
                    {
                        // Object n's start offset is the first token of StringLines[n + 2], so the
                        // table is taken to hold two lines ahead of entry 0. The end offset is the
                        // first later entry not below the start: for offsets 1200, 900, 1500 the
                        // 900 is skipped and bytes 1200 to 1500 are collected.
                        int forStreamStartFind = int.Parse(pdfTable.StringLines[objectID + 2].Split(' ')[0]);
                        int printByte = 3;
                        int forStreamEndFind = int.Parse(pdfTable.StringLines[objectID + printByte].Split(' ')[0]);
                        while (forStreamEndFind < forStreamStartFind)
                        {
                            printByte++;
                            forStreamEndFind = int.Parse(pdfTable.StringLines[objectID + printByte].Split(' ')[0]);
                        }
                        picture = StiPdfImportUtils.StreamCollector(forStreamStartFind, forStreamEndFind, pdfBytes);
                    }
                }
            }

            List<byte> pictureSMask = new List<byte>();
            Bitmap pdfXob_PictureSMask = new Bitmap((int)pdfXObjWidth, (int)pdfXObjHeight);
            // Mask bytes taken from the stream list are decompressed here, while the xref branch
            // below passes the raw collected range; pdfXob_PictureSMask stays blank either way.
            if (document.isObjStreamHere && !string.IsNullOrEmpty(fX.Properties["SMask"] as string))
            {
                int obj = int.Parse((fX.Properties["SMask"] as string).Split(' ')[0]);
                StiPdfImportObject objSMask = StiPdfImportUtils.GetObjById(objects, obj);

                int numberForPictureSMask = int.Parse(objSMask.Properties["Length"] as string, CultureInfo.InvariantCulture);
                List<byte> picturePixelOpacity = new List<byte>();

                // As for the image, every stream whose length equals the mask's Length is appended
                // before decompression.
                foreach (byte[] currentStream in document.streamsInBytes)
                {
                    if (currentStream.Length == numberForPictureSMask)
                    {
                        foreach (byte b in currentStream)
                        {
                            picturePixelOpacity.Add(b);
                        }
                    }
                }

                byte[] pixelOpacity = StiPdfImportUtils.ImageSMaskDecompress(picturePixelOpacity.ToArray());

                foreach (byte b in pixelOpacity)
                {
                    pictureSMask.Add(b);
                }
            }
            else if (!string.IsNullOrEmpty(fX.Properties["SMask"] as string))
            {
                foreach (StiPdfImportObject pdfTable in objects)
                {
                    if (pdfTable.Type == "xref")
                    {
                        int objSMask = int.Parse((fX.Properties["SMask"] as string).Split(' ')[0]);
                        int forStreamStartFind = int.Parse(pdfTable.StringLines[objSMask + 2].Split(' ')[0]);
                        int printByte = 3;
                        int forStreamEndFind = int.Parse(pdfTable.StringLines[objSMask + printByte].Split(' ')[0]);
                        while (forStreamEndFind < forStreamStartFind)
                        {
                            printByte++;
                            forStreamEndFind = int.Parse(pdfTable.StringLines[objSMask + printByte].Split(' ')[0]);
                        }
                        pictureSMask = StiPdfImportUtils.StreamCollector(forStreamStartFind, forStreamEndFind, pdfBytes);
                    }
                }
            }

            StiPdfImportUtils.PicturePreparation(document, image, picture, pictureSMask, pdfXob_Picture, pdfXob_PictureSMask, (int)pdfXObjWidth, (int)pdfXObjHeight);

            // Only the exact string 65537, which has bits 1 and 17 set, marks the image read-only;
            // any other flag value, including 1 alone, leaves it editable.
            if (element.Properties["Ff"] as string == "65537")
            {
                image.IsReadOnly = true;
            }

            return image;
        }
        #endregion
    }
}
