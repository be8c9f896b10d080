/*
 * Works out image proportions and resizes images given as encoded bytes, decoding each input into
 * a Bitmap through a MemoryStream. The ratio from GetImageAspectRatio can be passed to
 * FitItemPreservingAspectRatio to get the largest size of that ratio inside a slot.
 * GetResizedImageByteArray redraws an image at a target size and returns PNG bytes.
 */
using Stimulsoft.Base;
using Stimulsoft.Form.Layout;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Stimulsoft.Form.Pdf.Export
{
    internal static class StiPdfImageHelper
    {
        internal static decimal GetImageAspectRatio(byte[] imageBytes)
        {
            using var inputStream = new MemoryStream(imageBytes);
            using var image = new Bitmap(inputStream);
            // Width over height, so a 200x100 image gives 2.
            return (decimal)image.Width / image.Height;
        }

        internal static byte[] GetResizedImageByteArray(byte[] imageBytes, int targetWidth, int targetHeight)
        {
            using var inputStream = new MemoryStream(imageBytes);
            using var image = new Bitmap(inputStream);

            using (var bitmap = new Bitmap(targetWidth, targetHeight))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    // The whole source is stretched into the target rectangle without cropping, so
                    // a target of a different ratio distorts it.
                    graphics.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
                }

                using var outputStream = new MemoryStream();
                bitmap.ConvertAndSave(outputStream, System.Drawing.Imaging.ImageFormat.Png);
                return outputStream.ToArray();
            }
        }

        internal static StiSizeD FitItemPreservingAspectRatio(
            decimal itemAspectRatio,
            decimal slotWidth,
            decimal slotHeight)
        {
            var slotAspectRatio = slotWidth / slotHeight;

            // A slot relatively wider than the item makes height the limit: ratio 2 in a 300x100
            // slot (ratio 3) gives 200x100, while a 100x100 slot gives 100x50.
            return slotAspectRatio > itemAspectRatio
                ? new StiSizeD(slotHeight * itemAspectRatio, slotHeight)
                : new StiSizeD(slotWidth, slotWidth / itemAspectRatio);
        }
    }
}
