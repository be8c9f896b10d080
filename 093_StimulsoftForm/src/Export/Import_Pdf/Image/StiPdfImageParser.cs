using Stimulsoft.Form.Export.Import_Pdf.Elements;
using Stimulsoft.Form.Export.Import_Pdf.ImportUtils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;


namespace Stimulsoft.Form.Export.Import_Pdf.Image
{
    internal class StiPdfImageParser
    {
        internal static StiPdfImportImageElement ImageParser(byte[] pdfBytes, List<StiPdfImportObject> objects, StiPdfImportObject element)
        {
            StiPdfImportImageElement itemImage = new StiPdfImportImageElement();
            string[] Rect = (element.Properties["Rect"] as string).Split(' ');
            itemImage.X = decimal.Parse(Rect[1].ToString(), CultureInfo.InvariantCulture);
            itemImage.Y = decimal.Parse(Rect[2].ToString(), CultureInfo.InvariantCulture);
            itemImage.Width = decimal.Parse(Rect[3].ToString(), CultureInfo.InvariantCulture) - decimal.Parse(Rect[1].ToString(), CultureInfo.InvariantCulture);
            itemImage.Height = decimal.Parse(Rect[4].ToString(), CultureInfo.InvariantCulture) - decimal.Parse(Rect[2].ToString(), CultureInfo.InvariantCulture);

            //find image
            string id = element.Properties["I"] as string;
            // Only the first token of I, the object number, is used.
            int objID = int.Parse(id.Split(' ')[0]);
            var obj = StiPdfImportUtils.GetObjById(objects, objID);

            //find image object id
            int xObjId = 0;
            for (int i = 0; i < obj.StringLines.Count; i++)
            {
                // If several lines match, the last one sets xObjId; if none match, xObjId stays 0.
                if (obj.StringLines[i] == "/XObject <<")
                {
                    xObjId = int.Parse(obj.StringLines[i + 1].Split(' ')[1]);
                }
            }

            // Line xObjId + 2 of the last object gives the start. The end is the first following
            // line whose leading number is not below the start: with a start of 400 followed by
            // 120 and 900, the end is 900.
            int startSteam = int.Parse(objects[objects.Count - 1].StringLines[xObjId + 2].Split(' ')[0]);
            var index = 3;
            int endSteam = int.Parse(objects[objects.Count - 1].StringLines[xObjId + index].Split(' ')[0]);
            while (endSteam < startSteam)
            {
                index++;
                endSteam = int.Parse(objects[objects.Count - 1].StringLines[xObjId + index].Split(' ')[0]);
            }

            List<Byte> bitmapBytes = StiPdfImportUtils.StreamCollector(startSteam, endSteam, pdfBytes);

            StiPdfImportObject imageObject = StiPdfImportUtils.GetObjById(objects, xObjId);

            decimal width = decimal.Parse(imageObject.Properties["Width"] as string, CultureInfo.InvariantCulture);
            decimal height = decimal.Parse(imageObject.Properties["Height"] as string, CultureInfo.InvariantCulture);

            List<byte> alphaBytes = new List<byte>();
            // The same lookup is repeated for the soft mask when SMask is present. Otherwise
            // alphaBytes stays empty and the last branch runs.
            if (!string.IsNullOrEmpty(imageObject.Properties["SMask"] as string))
            {
                int sMaskId = int.Parse((imageObject.Properties["SMask"] as string).Split(' ')[0]);
                int startAlpha = int.Parse(objects[objects.Count - 1].StringLines[sMaskId + 2].Split(' ')[0]);
                int alphaindex = 3;
                int endAlpha = int.Parse(objects[objects.Count - 1].StringLines[sMaskId + alphaindex].Split(' ')[0]);
                while (endAlpha < startAlpha)
                {
                    alphaindex++;
                    endAlpha = int.Parse(objects[objects.Count - 1].StringLines[sMaskId + alphaindex].Split(' ')[0]);
                }
                alphaBytes = StiPdfImportUtils.StreamCollector(startAlpha, endAlpha, pdfBytes);
            }

            byte[] storage = null;

            // When the mask has more bytes than the image data, the image bytes are decoded with
            // Bitmap and only the alpha is added. The mask must then hold exactly one byte per
            // decoded pixel, or AddAlphaMask2 throws.
            if (alphaBytes != null && alphaBytes.Count > 0 && alphaBytes.Count > bitmapBytes.Count)
            {
                var image = new Bitmap(new MemoryStream(bitmapBytes.ToArray()));
                // Locking as 32bppRgb gives four bytes per pixel in B, G, R, unused order.
                // AddAlphaMask2 can then write alpha into the fourth byte, and the buffer copies
                // straight into a 32bppArgb bitmap.
                var loadedData = image.LockBits(new Rectangle(0, 0, image.Width, image.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
                var scan0 = loadedData.Scan0;
                var cnt = System.Math.Abs(loadedData.Stride) * image.Height;
                var data = new byte[cnt];
                Marshal.Copy(scan0, data, 0, cnt);
                image.UnlockBits(loadedData);

                AddAlphaMask2(data, alphaBytes.ToArray(), loadedData.Stride, loadedData.Height);

                //Draw edited image
                var storageImage = new Bitmap((int)width, (int)height);
                var newData = storageImage.LockBits(new Rectangle(0, 0, storageImage.Width, storageImage.Height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                var newScan0 = newData.Scan0;
                CopyToBitmap(data, data.Length, newScan0, newData);
                storageImage.UnlockBits(newData);
                using (MemoryStream memory = new MemoryStream())
                {
                    storageImage.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                    itemImage.ImageBytes = memory.ToArray();
                }
            }
            else if (alphaBytes != null && alphaBytes.Count > 0 && alphaBytes.Count < bitmapBytes.Count)
            {
                var emptyBitmap = new Bitmap((int)width, (int)height);
                var loadedData = emptyBitmap.LockBits(new Rectangle(0, 0, (int)width, (int)height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                var scan0 = loadedData.Scan0;

                storage = AddAlphaMask(bitmapBytes.ToArray(), alphaBytes.ToArray(), loadedData.Stride);
                CopyToBitmap(storage, bitmapBytes.Count, scan0, loadedData);
                emptyBitmap.UnlockBits(loadedData);

                //Draw edited image
                var storageImage = new Bitmap((int)width, (int)height);
                var newData = storageImage.LockBits(new Rectangle(0, 0, (int)width, (int)height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                var newScan0 = newData.Scan0;
                CopyToBitmap(storage, storage.Length, newScan0, newData);
                storageImage.UnlockBits(newData);

                // AddAlphaMask fills each row from its right end, so flipping horizontally
                // restores left-to-right pixel order.
                storageImage.RotateFlip(RotateFlipType.RotateNoneFlipX);

                using (MemoryStream memory = new MemoryStream())
                {
                    storageImage.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                    itemImage.ImageBytes = memory.ToArray();
                }
            }
            else
            {
                // With no mask, or a mask exactly as large as the image data, a zero alpha buffer
                // of Width × Height bytes is used and the result is saved as JPEG. The image data
                // must be exactly three bytes per pixel.
                var emptyBitmap = new Bitmap((int)width, (int)height);
                var loadedData = emptyBitmap.LockBits(new Rectangle(0, 0, (int)width, (int)height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                var scan0 = loadedData.Scan0;

                storage = AddAlphaMask(bitmapBytes.ToArray(), new byte[(int)height * (int)width], loadedData.Stride);
                CopyToBitmap(storage, bitmapBytes.Count, scan0, loadedData);
                emptyBitmap.UnlockBits(loadedData);

                //Draw edited image
                var storageImage = new Bitmap((int)width, (int)height);
                var newData = storageImage.LockBits(new Rectangle(0, 0, (int)width, (int)height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                var newScan0 = newData.Scan0;
                CopyToBitmap(storage, storage.Length, newScan0, newData);
                storageImage.UnlockBits(newData);

                storageImage.RotateFlip(RotateFlipType.RotateNoneFlipX);

                using (MemoryStream memory = new MemoryStream())
                {
                    storageImage.Save(memory, System.Drawing.Imaging.ImageFormat.Jpeg);
                    itemImage.ImageBytes = memory.ToArray();
                }
            }

            int annotFlags = 0;
            // A missing or unparsable F leaves annotFlags at 0, so the image is visible. The
            // value-2 bit, which is the Hidden flag of PDF annotations, hides it.
            int.TryParse(element.Properties["F"] as string, NumberStyles.Integer, CultureInfo.InvariantCulture, out annotFlags);
            if ((annotFlags & 2) == 0)
            {
                itemImage.IsVisible = true;
            }
            else
            {
                itemImage.IsVisible = false;
            }
            // Only the exact string 65537 marks the image read-only. Any other Ff value, including
            // 1, leaves IsReadOnly false.
            if (element.Properties["Ff"] as string == "65537")
            {
                itemImage.IsReadOnly = true;
            }
            if (element.Properties["T"] != null)
            {
                itemImage.Name = (element.Properties["T"] as string).Remove((element.Properties["T"] as string).Length - 1, 1).Remove(0, 1);
            }
            if (element.Properties["TU"] != null)
            {
                // A tooltip that contains NUL characters loses its first three characters once the
                // NULs are removed. Otherwise it loses only one, so (Tip) gives Tip.
                bool wideTooltip = (element.Properties["TU"] as string).Contains("\0");
                itemImage.Tooltip = (element.Properties["TU"] as string).Remove((element.Properties["TU"] as string).Length - 1, 1).Replace("\0", "").Remove(0, wideTooltip ? 3 : 1);
            }

            return itemImage;
        }

        /// <summary>
        /// Copies the first length bytes of source into the locked bitmap memory. It throws when
        /// length is negative, larger than source, or larger than |stride| × height, so no write
        /// goes past the locked buffer.
        /// </summary>
        private static void CopyToBitmap(byte[] source, int length, IntPtr destination, System.Drawing.Imaging.BitmapData bitmapData)
        {
            long capacity = (long)System.Math.Abs(bitmapData.Stride) * bitmapData.Height;
            if (length < 0 || length > source.Length || length > capacity) throw new Exception("invalid image or mask");
            Marshal.Copy(source, 0, destination, length);
        }

        /// <summary>
        /// Builds a buffer with four bytes per pixel from 3-byte pixels and a mask of one byte per
        /// pixel, so image must be exactly three times as long as mask. Pixels are placed from the
        /// end of each row back toward its start, with alpha in the last of the four bytes and the
        /// three image bytes reversed before it. In the B, G, R, A layout of 32bppArgb, this puts
        /// the first image byte in red. With stride 8, mask byte 0 goes to offset 7 with image
        /// bytes 0–2 at 6, 5 and 4, and mask byte 1 goes to 3 with image bytes 3–5 at 2, 1 and 0.
        /// </summary>
        private static byte[] AddAlphaMask(byte[] image, byte[] mask, int stride)
        {
            byte[] result = new byte[image.Length + mask.Length];

            if (result.Length != mask.Length * 4) throw new Exception("invalid image or mask");
            int bitmask = stride - 1;
            int thisctr = 0;
            int maskpos = 0;
            foreach (byte alpha in mask)
            {
                int offset = bitmask + (thisctr * stride);
                result[offset] = alpha;
                result[offset - 1] = image[maskpos];
                result[offset - 2] = image[maskpos + 1];
                result[offset - 3] = image[maskpos + 2];
                maskpos += 3;
                bitmask -= 4;
                // Once a row's leftmost pixel is written, bitmask wraps back to stride - 1 and the
                // next row begins.
                if (bitmask < 0)
                {
                    bitmask += stride;
                    thisctr++;
                }
            }
            return result;
        }

        /// <summary>
        /// Writes each mask byte into the fourth byte of its pixel in place, so image must be
        /// exactly four times as long as mask. Both the mask and the image are walked backward from
        /// the last pixel of the last row, so mask order matches pixel order and no flip is needed.
        /// With stride 8 and height 2, the last mask byte lands at offset 15, the one before at 11,
        /// and the next at 7.
        /// </summary>
        private static void AddAlphaMask2(byte[] image, byte[] mask, int stride, int height)
        {
            if (image.Length != mask.Length * 4) throw new Exception("invalid image or mask");
            int bitmask = stride - 1;
            int thisctr = height - 1;
            for (int maskpos = mask.Length-1; maskpos >= 0; maskpos--)
            {
                int offset = bitmask + (thisctr * stride);
                image[offset] = mask[maskpos];
                bitmask -= 4;
                if (bitmask < 0)
                {
                    bitmask += stride;
                    thisctr--;
                }
            }
        }
    }
}
