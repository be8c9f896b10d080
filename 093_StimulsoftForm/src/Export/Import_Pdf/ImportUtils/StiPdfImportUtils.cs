/*
 * Helpers for the PDF import that find parsed objects by ID or type, turn PDF colour components
 * into System.Drawing colours, cut the data bytes of an object's stream out of the file bytes, and
 * find which page lists an element. They keep no state, so callers pass in the object list, byte
 * array or document each time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Form.Export.Import_Pdf.ImportUtils
{
    /// <summary>
    /// Special class for storing functions
    /// </summary>
    class StiPdfImportUtils
    {
        /// <summary>
        /// Returns the first object with the given ID, or null when none matches.
        /// </summary>
        internal static StiPdfImportObject GetObjById(List<StiPdfImportObject> objects, int id)
        {
            return objects.Find(obj => obj.ID == id);
        }

        internal static StiPdfImportObject GetObjByType(List<StiPdfImportObject> objects, string type)
        {
            return objects.Find(obj => obj.Type == type);
        }

        /// <summary>
        /// Alpha is cast straight to a byte, so it must already be in 0..255. Each colour component
        /// is expected in 0..1, scaled by 255 and rounded by adding 0.5 before truncation: 0.5
        /// gives 127.5 + 0.5 = 128.
        /// </summary>
        internal static Color BuildColor(double Alpha, double red, double green, double blue)
        {
            return Color.FromArgb((byte)Alpha, (byte)((red * 255) + 0.5), (byte)((green * 255) + 0.5), (byte)((blue * 255) + 0.5));
        }

        internal static Color BuildColor(double red, double green, double blue)
        {
            return Color.FromArgb(255, (byte)((red * 255) + 0.5), (byte)((green * 255) + 0.5), (byte)((blue * 255) + 0.5));
        }

        /// <summary>
        /// Keeps each byte from the start of a six-byte marker up to the start of a nine-byte
        /// marker, and nothing after that. It then cuts the marker and the line break after it from
        /// the front, and the line break before the end marker from the back.
        /// </summary>
        internal static List<byte> StreamCollector(int objectStartByte, int objectEndByte, byte[] pdfBytes)
        {
            var dataBytesList = new List<Byte>();
            var IsStreamStarted = false;
            var IsStreamEnded = false;

            for (int activeByte = objectStartByte; activeByte < objectEndByte; activeByte++)
            {
                if (pdfBytes[activeByte] == 115 &&
                    pdfBytes[activeByte + 1] == 116 &&
                    pdfBytes[activeByte + 2] == 114 &&
                    pdfBytes[activeByte + 3] == 101 &&
                    pdfBytes[activeByte + 4] == 97 &&
                    pdfBytes[activeByte + 5] == 109)
                {
                    IsStreamStarted = true;
                }

                if (pdfBytes[activeByte] == 101 &&
                    pdfBytes[activeByte + 1] == 110 &&
                    pdfBytes[activeByte + 2] == 100 &&
                    pdfBytes[activeByte + 3] == 115 &&
                    pdfBytes[activeByte + 4] == 116 &&
                    pdfBytes[activeByte + 5] == 114 &&
                    pdfBytes[activeByte + 6] == 101 &&
                    pdfBytes[activeByte + 7] == 97 &&
                    pdfBytes[activeByte + 8] == 109)
                {
                    IsStreamStarted = false;
                    IsStreamEnded = true;
                }

                if (IsStreamStarted && !IsStreamEnded)
                {
                    dataBytesList.Add(pdfBytes[activeByte]);
                }
            }

            // Bytes 0 to 5 are the start marker. A CR LF at 6 and 7 means eight bytes go;
            // otherwise seven go, on the assumption of a one-byte line break.
            if (dataBytesList[6] == 0x0D && dataBytesList[7] == 0x0A)
            {
                dataBytesList.RemoveRange(0, 8);
            }
            else
            {
                dataBytesList.RemoveRange(0, 7);
            }

            if (dataBytesList[dataBytesList.Count - 2] == 0x0D && dataBytesList[dataBytesList.Count - 1] == 0x0A)
            {
                dataBytesList.RemoveRange(dataBytesList.Count - 2, 2);
            }
            else
            {
                dataBytesList.RemoveRange(dataBytesList.Count - 1, 1);
            }

            return dataBytesList;
        }

        /// <summary>
        /// Gives the last page whose ElementsIndexCollection holds the element's ID. An element on
        /// no page also yields 0, the same as the first page.
        /// </summary>
        internal static int ParentPageIndex(StiPdfImportDocument document, StiPdfImportObject element)
        {
            int pageIndex = 0;
            for (int i = 0; i < document.Pages.Count; i++)
            {
                foreach (var e in document.Pages[i].ElementsIndexCollection)
                {
                    if (element.ID == e)
                    {
                        pageIndex = i;
                    }
                }
            }
            return pageIndex;
        }
    }
}
