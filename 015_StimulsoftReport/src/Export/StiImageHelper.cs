using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Services;
using Stimulsoft.Data;
using Stimulsoft.Report.Export;

namespace Stimulsoft.Report.Helpers
{
    public static class StiImageHelper
    {
        /// <summary>
        /// Returns the picture packed in the bytes, fitted into the size as GetImageFromObject fits it.
        /// </summary>
        public static Image FromBytes(byte[] bytes, int width, int height, bool stretch, bool multiFrame)
        {
            return GetImageFromObject(bytes, width, height, stretch, multiFrame);
        }

        /// <summary>
        /// Returns the image that the value holds, or null when it holds none: an image is returned
        /// as it is, bytes and base64 strings (also data URIs) are read. A vector image is drawn on a
        /// bitmap of the width and height when both are given, stretched to it or not, keeping its
        /// proportions. Without multiFrame an animated image gives its first frame only.
        /// </summary>
        public static Image GetImageFromObject(this object value, int width = 0, int height = 0, bool stretch = true, bool multiFrame = false)
        {
            Image image = null;

            if (value is Image)
            {
                image = (Image)value;
            }
            else if (value is byte[])
            {
                image = StiImageConverter.TryBytesToImage((byte[])value, width, height, stretch, true);
            }
            else if (value is string)
            {
                try
                {
                    image = StiImageConverter.StringToImage((string)value);
                }
                catch (FormatException)
                {
                    return null;
                }
                catch (ArgumentException)
                {
                    return null;
                }
            }

            if (image == null || multiFrame)
                return image;

            if (image.FrameDimensionsList.Length > 0 && image.GetFrameCount(new FrameDimension(image.FrameDimensionsList[0])) > 1)
                return new Bitmap(image);

            return image;
        }

        /// <summary>
        /// Returns the image of the file; a vector image is drawn on a bitmap of the width and
        /// height when both are given.
        /// </summary>
        /// <summary>
        /// Returns the bytes of the image that the value holds: bytes are returned as they are, any other value is read
        /// as GetImageFromObject reads it and saved; null when it holds none.
        /// </summary>
        public static byte[] GetImageBytesFromObject(object value)
        {
            if (value is byte[] bytes) return bytes;

            using (var image = GetImageFromObject(value))
                return image != null ? StiImageConverter.ImageToBytes(image) : null;
        }

        /// <summary>
        /// Returns the image rotated and flipped as the rotation says: a new bitmap when createNew is set
        /// (the image is left as it is), else the image itself, changed in place.
        /// </summary>
        public static Image RotateImage(Image image, Components.StiImageRotation rotation, bool createNew)
        {
            if (image == null || rotation == Components.StiImageRotation.None)
                return image;

            var result = createNew ? new Bitmap(image) : image;
            switch (rotation)
            {
                case Components.StiImageRotation.Rotate90CW:
                    result.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;

                case Components.StiImageRotation.Rotate90CCW:
                    result.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;

                case Components.StiImageRotation.Rotate180:
                    result.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;

                case Components.StiImageRotation.FlipHorizontal:
                    result.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    break;

                case Components.StiImageRotation.FlipVertical:
                    result.RotateFlip(RotateFlipType.RotateNoneFlipY);
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns true when the bytes hold a Windows metafile (WMF, with or without the placeable
        /// header) or an enhanced metafile (EMF).
        /// </summary>
        public static bool IsMetafile(byte[] bytes)
        {
            if (bytes == null || bytes.Length < 44)
                return false;

            // The placeable WMF key, then a standard WMF header (type 1 or 2, nine words long).
            if (BitConverter.ToUInt32(bytes, 0) == 0x9AC6CDD7)
                return true;

            var type = BitConverter.ToUInt16(bytes, 0);
            if ((type == 1 || type == 2) && BitConverter.ToUInt16(bytes, 2) == 9)
                return true;

            // EMF: the header record (type 1) with the " EMF" signature at offset 40.
            return BitConverter.ToUInt32(bytes, 0) == 1 && BitConverter.ToUInt32(bytes, 40) == 0x464D4520;
        }

        /// <summary>
        /// Turns and flips the image in place as the orientation of its EXIF data (tag 0x0112) says;
        /// with resetOrientation the tag is then set to 1 (as it is now), so it is not applied twice.
        /// </summary>
        public static void ApplyRotationFromExifOrientationData(Image image, bool resetOrientation)
        {
            const int orientationId = 0x0112;
            if (image == null || Array.IndexOf(image.PropertyIdList, orientationId) < 0)
                return;

            var item = image.GetPropertyItem(orientationId);
            if (item.Value == null || item.Value.Length == 0)
                return;

            RotateFlipType rotateFlip;
            switch (item.Value[0])
            {
                case 2: rotateFlip = RotateFlipType.RotateNoneFlipX; break;
                case 3: rotateFlip = RotateFlipType.Rotate180FlipNone; break;
                case 4: rotateFlip = RotateFlipType.Rotate180FlipX; break;
                case 5: rotateFlip = RotateFlipType.Rotate90FlipX; break;
                case 6: rotateFlip = RotateFlipType.Rotate90FlipNone; break;
                case 7: rotateFlip = RotateFlipType.Rotate270FlipX; break;
                case 8: rotateFlip = RotateFlipType.Rotate270FlipNone; break;
                default: return;
            }

            image.RotateFlip(rotateFlip);
            if (resetOrientation)
            {
                item.Value[0] = 1;
                image.SetPropertyItem(item);
            }
        }

        /// <summary>
        /// Returns the bytes of the image file.
        /// </summary>
        public static byte[] BytesFromFile(string file)
        {
            return File.ReadAllBytes(file);
        }

        public static Image FromFile(string file, int width = 0, int height = 0)
        {
            return StiImageConverter.BytesToImage(File.ReadAllBytes(file), width, height);
        }

        /// <summary>
        /// Returns the image of the file as FromFile does; null when the file holds no image that
        /// can be read.
        /// </summary>
        public static Image TryFromFile(string file, int width = 0, int height = 0)
        {
            try
            {
                return FromFile(file, width, height);
            }
            catch (Exception exception) when (exception is IOException || exception is ArgumentException || exception is UnauthorizedAccessException || exception is OutOfMemoryException)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the bytes of the file when they hold an image; null when the file cannot be read or holds none.
        /// </summary>
        public static byte[] TryBytesFromFile(string file)
        {
            try
            {
                var bytes = File.ReadAllBytes(file);
                return IsImage(bytes) || IsSvg(bytes) ? bytes : null;
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException || exception is ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the image of the bytes (a vector image drawn on a bitmap of the width and
        /// height); null when they hold no image that can be read.
        /// </summary>
        public static Image TryFromBytes(byte[] bytes, int width = 0, int height = 0)
        {
            return StiImageConverter.TryBytesToImage(bytes, width, height);
        }

        /// <summary>
        /// Returns whether the bytes are an SVG image.
        /// </summary>
        public static bool IsBmp(byte[] bytes)
        {
            return bytes != null && bytes.Length > 2 && bytes[0] == 'B' && bytes[1] == 'M';
        }

        public static bool IsJpeg(byte[] bytes)
        {
            return bytes != null && bytes.Length > 3 && bytes[0] == 0xFF && bytes[1] == 0xD8 && bytes[2] == 0xFF;
        }

        public static bool IsGif(byte[] bytes)
        {
            return bytes != null && bytes.Length > 4 && bytes[0] == 'G' && bytes[1] == 'I' && bytes[2] == 'F' && bytes[3] == '8';
        }

        public static bool IsPng(byte[] bytes)
        {
            return bytes != null && bytes.Length > 8 && bytes[0] == 0x89 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
        }

        /// <summary>
        /// Whether the bytes are an image of a kind that the program reads (PNG, JPEG, GIF, BMP, metafile, SVG).
        /// </summary>
        public static bool IsImage(byte[] bytes)
        {
            return IsPng(bytes) || IsJpeg(bytes) || IsGif(bytes) || IsBmp(bytes) || IsMetafile(bytes) || IsSvg(bytes);
        }

        /// <summary>
        /// Whether the value is an image or the bytes of one.
        /// </summary>
        public static bool IsImage(object value)
        {
            return value is Image || (value is byte[] bytes && IsImage(bytes));
        }

        public static bool IsSvg(byte[] bytes)
        {
            return StiSvgHelper.IsSvg(bytes);
        }

        /// <summary>
        /// Returns the manifest name of an embedded PNG for the export format of service; null when
        /// the service matches none of the checked types, including a null service.
        /// </summary>
        public static string GetPathImageOffice2013FromBitmapService(StiService service, double xFactor = 1.0d)
        {
            // Empty suffix selects the base image, used for 1.0 and for any factor not listed
            // below, e.g. 1.25 or 2.5.
            string xValue = "";
            // Exact double comparison: only these precise values pick a scaled image, so 1.5 gives
            // "FilePDF_x1_5.png" and 2 gives "FilePDF_x2.png".
            if (xFactor == 1.5) xValue = "_x1_5";
            if (xFactor == 2.0) xValue = "_x2";
            if (xFactor == 3.0) xValue = "_x3";
            if (xFactor == 4.0) xValue = "_x4";

            // The is checks also match subclasses, and the first matching line wins, so order
            // matters if one checked type derives from another.
            if (service is StiPdfExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FilePDF" + xValue + ".png";
            if (service is StiXpsExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileXPS" + xValue + ".png";
            if (service is StiPpt2007ExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FilePowerPoint" + xValue + ".png";
            if (service is StiHtmlExportService || service is StiHtml5ExportService || service is StiMhtExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileHTML" + xValue + ".png";
            if (service is StiTxtExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileTXT" + xValue + ".png";
            if (service is StiRtfExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileRTF" + xValue + ".png";
            if (service is StiWord2007ExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileWord" + xValue + ".png";
            if (service is StiOdtExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileODW" + xValue + ".png";
            if (service is StiExcelExportService || service is StiExcel2007ExportService || service is StiExcelXmlExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileExcel" + xValue + ".png";
            if (service is StiOdsExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileODC" + xValue + ".png";
            if (service is StiImageExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileImage" + xValue + ".png";
            if (service is StiDataExportService || service is StiCsvExportService || service is StiDbfExportService ||
                service is StiDifExportService || service is StiSylkExportService || service is StiXmlExportService) return "Stimulsoft.Report.Images.Office2013.Exports.FileData" + xValue + ".png";
            return null;
        }
    }
}
