#region Using directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
#endregion

namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// Exports the rendered pages to images: the pages are drawn by the Gdi painters of the engine
    /// (as the viewer shows them) at the zoom and resolution of the settings, given the colors of
    /// the settings and written in the file format of the settings; SVG is written from the
    /// components. The services of the single formats derive from it and write their own format.
    /// </summary>
    public class StiImageExportService : StiExportService
    {
        #region StiExportService
        public override StiExportFormat ExportFormat => StiExportFormat.Image;

        public override string DefaultExtension => "png";

        public override string GroupCategory => "Image";

        public override int Position => 70;

        public override string ExportNameInMenu => StiLocalization.Get("Export", "ExportTypeImageFile");

        public override string GetFilter()
        {
            return GetFileFilter("PngFiles", "*.png");
        }

        public override void ExportTo(StiReport report, Stream stream, StiExportSettings settings)
        {
            ExportImage(report, stream, settings as StiImageExportSettings ?? CreateSettings());
        }
        #endregion

        #region Methods.Virtual
        /// <summary>
        /// Returns the settings that an export without settings takes.
        /// </summary>
        protected virtual StiImageExportSettings CreateSettings()
        {
            return new StiImageExportSettings();
        }

        /// <summary>
        /// Returns the file format to write: the one of the settings; a service of a single format
        /// writes its own.
        /// </summary>
        protected virtual StiImageType GetImageType(StiImageExportSettings settings)
        {
            return settings.ImageType;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Exports the pages of the range of the settings to the stream. The pages stand one under
        /// the other in one image, or each on a page of one TIFF file; with MultipleFiles (more than
        /// one page) or CompressToArchive the stream is a zip archive of a file a page.
        /// </summary>
        public void ExportImage(StiReport report, Stream stream, StiImageExportSettings settings)
        {
            var pages = StartExport(report, settings.PageRange);
            try
            {
                var imageType = GetImageType(settings);
                if (settings.CompressToArchive || (settings.MultipleFiles && pages.Count > 1))
                {
                    using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
                    {
                        for (var index = 0; index < pages.Count && !IsStopped; index++)
                        {
                            InvokeExporting(index + 1, pages.Count, 1, 1);
                            var entry = archive.CreateEntry($"{index + 1}.{GetExtension(imageType)}");
                            using (var entryStream = entry.Open())
                            using (var buffer = new MemoryStream())
                            {
                                WritePages(new List<StiPage> { pages[index] }, buffer, settings, imageType);
                                buffer.WriteTo(entryStream);
                            }
                        }
                    }
                }
                else
                {
                    WritePages(pages, stream, settings, imageType);
                }
            }
            finally
            {
                FinishExport(report);
            }
        }

        /// <summary>
        /// Returns the extension of the files of the format.
        /// </summary>
        private static string GetExtension(StiImageType imageType)
        {
            switch (imageType)
            {
                case StiImageType.Jpeg: return "jpg";
                case StiImageType.Tiff: return "tif";
                default: return imageType.ToString().ToLowerInvariant();
            }
        }

        private void WritePages(List<StiPage> pages, Stream stream, StiImageExportSettings settings, StiImageType imageType)
        {
            var zoom = settings.ImageZoom * settings.ImageResolution / 100d;
            switch (imageType)
            {
                case StiImageType.Svg:
                case StiImageType.Svgz:
                    string svg;
                    using (var writer = new StiSvgPageWriter(settings.CutEdges))
                        svg = writer.GetSvg(pages, settings.ImageZoom, () => IsStopped, (value, max) => InvokeExporting(value, max, 1, 1));

                    var bytes = System.Text.Encoding.UTF8.GetBytes(svg);
                    if (imageType == StiImageType.Svgz) bytes = StiGZipHelper.Pack(bytes);
                    stream.Write(bytes, 0, bytes.Length);
                    return;

                case StiImageType.Emf:
                    WriteMetafile(pages, stream, settings);
                    return;

                case StiImageType.Tiff:
                    WriteTiff(pages, stream, settings, zoom);
                    return;
            }

            using (var bitmap = DrawPages(pages, zoom, settings.CutEdges))
            {
                var rgb = GetColors(bitmap, settings);
                switch (imageType)
                {
                    case StiImageType.Pcx:
                        StiPcxEncoder.Write(stream, bitmap.Width, bitmap.Height, rgb ?? GetRgb(bitmap), settings.ImageResolution);
                        return;

                    default:
                        if (rgb != null) SetPixels(bitmap, rgb);
                        bitmap.SetResolution(settings.ImageResolution, settings.ImageResolution);
                        bitmap.Save(stream, GetImageFormat(imageType));
                        return;
                }
            }
        }

        private static ImageFormat GetImageFormat(StiImageType imageType)
        {
            switch (imageType)
            {
                case StiImageType.Bmp: return ImageFormat.Bmp;
                case StiImageType.Gif: return ImageFormat.Gif;
                case StiImageType.Jpeg: return ImageFormat.Jpeg;
                default: return ImageFormat.Png;
            }
        }

        /// <summary>
        /// Writes the pages as the pages of a TIFF file: CCITT compressions through the TIFF encoder
        /// of GDI+ (black and white), the others through the encoder of the export.
        /// </summary>
        private void WriteTiff(List<StiPage> pages, Stream stream, StiImageExportSettings settings, double zoom)
        {
            var scheme = settings.TiffCompressionScheme;
            if (scheme == StiTiffCompressionScheme.CCITT3 || scheme == StiTiffCompressionScheme.CCITT4)
            {
                WriteGdiTiff(pages, stream, settings, zoom);
                return;
            }

            var tiffPages = new List<StiTiffEncoder.Page>();
            for (var index = 0; index < pages.Count && !IsStopped; index++)
            {
                InvokeExporting(index + 1, pages.Count, 1, 1);
                using (var bitmap = DrawPages(new List<StiPage> { pages[index] }, zoom, settings.CutEdges))
                {
                    var rgb = GetColors(bitmap, settings) ?? GetRgb(bitmap);
                    var page = new StiTiffEncoder.Page { Width = bitmap.Width, Height = bitmap.Height };
                    switch (settings.ImageFormat)
                    {
                        case StiImageFormat.Monochrome:
                            page.SamplesPerPixel = 1;
                            page.BitsPerSample = 1;
                            page.Data = new byte[page.RowLength * page.Height];
                            for (var y = 0; y < page.Height; y++)
                                for (var x = 0; x < page.Width; x++)
                                    if (rgb[(y * page.Width + x) * 3] != 0)
                                        page.Data[y * page.RowLength + x / 8] |= (byte)(0x80 >> (x % 8));
                            break;

                        case StiImageFormat.Grayscale:
                            page.SamplesPerPixel = 1;
                            page.BitsPerSample = 8;
                            page.Data = new byte[page.Width * page.Height];
                            for (var pos = 0; pos < page.Data.Length; pos++)
                                page.Data[pos] = rgb[pos * 3];
                            break;

                        default:
                            page.SamplesPerPixel = 3;
                            page.BitsPerSample = 8;
                            page.Data = rgb;
                            break;
                    }
                    tiffPages.Add(page);
                }
            }

            var compression = scheme == StiTiffCompressionScheme.None ? StiTiffEncoder.CompressionNone
                : scheme == StiTiffCompressionScheme.Rle ? StiTiffEncoder.CompressionPackBits
                : StiTiffEncoder.CompressionLzw;
            StiTiffEncoder.Write(stream, tiffPages, compression, settings.ImageResolution);
        }

        /// <summary>
        /// Writes the pages in black and white through the TIFF encoder of GDI+ with a CCITT
        /// compression, a frame a page.
        /// </summary>
        private void WriteGdiTiff(List<StiPage> pages, Stream stream, StiImageExportSettings settings, double zoom)
        {
            var encoder = ImageCodecInfo.GetImageEncoders().First(e => e.FormatID == ImageFormat.Tiff.Guid);
            var parameters = new EncoderParameters(2);
            parameters.Param[1] = new EncoderParameter(Encoder.Compression,
                (long)(settings.TiffCompressionScheme == StiTiffCompressionScheme.CCITT3 ? EncoderValue.CompressionCCITT3 : EncoderValue.CompressionCCITT4));

            var monochrome = new StiImageExportSettings { ImageFormat = StiImageFormat.Monochrome, DitheringType = settings.DitheringType };
            Bitmap first = null;
            var frames = new List<Bitmap>();
            try
            {
                for (var index = 0; index < pages.Count && !IsStopped; index++)
                {
                    InvokeExporting(index + 1, pages.Count, 1, 1);
                    using (var bitmap = DrawPages(new List<StiPage> { pages[index] }, zoom, settings.CutEdges))
                    {
                        var frame = ToBlackAndWhite(bitmap, GetColors(bitmap, monochrome));
                        frame.SetResolution(settings.ImageResolution, settings.ImageResolution);
                        frames.Add(frame);

                        if (first == null)
                        {
                            first = frame;
                            parameters.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
                            first.Save(stream, encoder, parameters);
                        }
                        else
                        {
                            parameters.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
                            first.SaveAdd(frame, parameters);
                        }
                    }
                }

                if (first != null)
                {
                    var flush = new EncoderParameters(1);
                    flush.Param[0] = new EncoderParameter(Encoder.SaveFlag, (long)EncoderValue.Flush);
                    first.SaveAdd(flush);
                }
            }
            finally
            {
                foreach (var frame in frames) frame.Dispose();
            }
        }

        /// <summary>
        /// Records the pages, one under the other, into an enhanced metafile: the painters draw onto
        /// the graphics of the metafile.
        /// </summary>
        private void WriteMetafile(List<StiPage> pages, Stream stream, StiImageExportSettings settings)
        {
            var zoom = settings.ImageZoom;
            var sizes = pages.Select(p => GetPageSize(p, zoom, settings.CutEdges)).ToList();
            var width = sizes.Count == 0 ? 1 : sizes.Max(s => s.Width);
            var height = Math.Max(1, sizes.Sum(s => s.Height));

            Metafile metafile;
            using (var bitmap = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bitmap))
            {
                var hdc = g.GetHdc();
                try
                {
                    metafile = new Metafile(stream, hdc, new RectangleF(0, 0, width, height), MetafileFrameUnit.Pixel, EmfType.EmfPlusDual);
                }
                finally
                {
                    g.ReleaseHdc(hdc);
                }
            }

            using (metafile)
            using (var g = Graphics.FromImage(metafile))
            {
                g.PageUnit = GraphicsUnit.Pixel;
                var top = 0;
                for (var index = 0; index < pages.Count && !IsStopped; index++)
                {
                    InvokeExporting(index + 1, pages.Count, 1, 1);
                    DrawPage(g, pages[index], zoom, settings.CutEdges, new Point(0, top));
                    top += sizes[index].Height;
                }
            }
        }

        /// <summary>
        /// Returns the size in pixels of the page (or of the area inside its margins) at the zoom,
        /// a pixel a hundredth of an inch at zoom 1.
        /// </summary>
        private static Size GetPageSize(StiPage page, double zoom, bool cutEdges)
        {
            var unit = page.Unit;
            var width = cutEdges ? unit.ConvertToHInches(page.Width) : unit.ConvertToHInches(page.PageWidth);
            var height = cutEdges ? unit.ConvertToHInches(page.Height) : unit.ConvertToHInches(page.PageHeight);
            return new Size(Math.Max(1, (int)Math.Round(width * zoom)), Math.Max(1, (int)Math.Round(height * zoom)));
        }

        /// <summary>
        /// Draws the pages one under the other on a new bitmap, as the viewer draws them.
        /// </summary>
        private Bitmap DrawPages(List<StiPage> pages, double zoom, bool cutEdges)
        {
            var sizes = pages.Select(p => GetPageSize(p, zoom, cutEdges)).ToList();
            var bitmap = new Bitmap(sizes.Count == 0 ? 1 : sizes.Max(s => s.Width), Math.Max(1, sizes.Sum(s => s.Height)), PixelFormat.Format32bppArgb);

            // At 100 dots an inch the fonts in points keep their size against the layout in hundredths of an inch.
            bitmap.SetResolution(100f, 100f);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                g.PageUnit = GraphicsUnit.Pixel;

                var top = 0;
                for (var index = 0; index < pages.Count; index++)
                {
                    if (pages.Count > 1) InvokeExporting(index + 1, pages.Count, 1, 1);
                    DrawPage(g, pages[index], zoom, cutEdges, new Point(0, top));
                    top += sizes[index].Height;
                }
            }
            return bitmap;
        }

        private static void DrawPage(Graphics g, StiPage page, double zoom, bool cutEdges, Point origin)
        {
            var oldZoom = page.Zoom;
            var state = g.Save();
            try
            {
                page.Zoom = zoom;
                g.TranslateTransform(origin.X, origin.Y);
                if (cutEdges)
                {
                    var margins = StiExportHelper.GetMargins(page);
                    g.TranslateTransform((float)(-margins.Left * zoom), (float)(-margins.Top * zoom));
                }
                g.SmoothingMode = SmoothingMode.AntiAlias;
                page.Paint(new StiPaintEventArgs(g, RectangleD.Empty));
            }
            finally
            {
                g.Restore(state);
                page.Zoom = oldZoom;
            }
        }

        /// <summary>
        /// Returns the pixels of the bitmap as R, G, B bytes, transparent pixels laid on white.
        /// </summary>
        internal static byte[] GetRgb(Bitmap bitmap)
        {
            var data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            try
            {
                var bgra = new byte[data.Stride * bitmap.Height];
                Marshal.Copy(data.Scan0, bgra, 0, bgra.Length);

                var rgb = new byte[bitmap.Width * bitmap.Height * 3];
                for (var y = 0; y < bitmap.Height; y++)
                {
                    for (var x = 0; x < bitmap.Width; x++)
                    {
                        var pos = y * data.Stride + x * 4;
                        var alpha = bgra[pos + 3];
                        var target = (y * bitmap.Width + x) * 3;
                        rgb[target] = (byte)((bgra[pos + 2] * alpha + 255 * (255 - alpha)) / 255);
                        rgb[target + 1] = (byte)((bgra[pos + 1] * alpha + 255 * (255 - alpha)) / 255);
                        rgb[target + 2] = (byte)((bgra[pos] * alpha + 255 * (255 - alpha)) / 255);
                    }
                }
                return rgb;
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
        }

        internal static void SetPixels(Bitmap bitmap, byte[] rgb)
        {
            var data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            try
            {
                var bgra = new byte[data.Stride * bitmap.Height];
                for (var y = 0; y < bitmap.Height; y++)
                {
                    for (var x = 0; x < bitmap.Width; x++)
                    {
                        var pos = y * data.Stride + x * 4;
                        var source = (y * bitmap.Width + x) * 3;
                        bgra[pos] = rgb[source + 2];
                        bgra[pos + 1] = rgb[source + 1];
                        bgra[pos + 2] = rgb[source];
                        bgra[pos + 3] = 255;
                    }
                }
                Marshal.Copy(bgra, 0, data.Scan0, bgra.Length);
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
        }

        /// <summary>
        /// Returns the pixels (R, G, B) in the colors of the settings: null for full color (PCX
        /// takes the pixels as they are), shades of gray, or black and white by the dithering of
        /// the settings.
        /// </summary>
        private static byte[] GetColors(Bitmap bitmap, StiImageExportSettings settings)
        {
            return settings.ImageFormat == StiImageFormat.Color ? null : GetColors(bitmap, GetRgb(bitmap), settings.ImageFormat, settings.DitheringType);
        }

        /// <summary>
        /// Returns the pixels (R, G, B, as GetRgb gives them) in the colors of the format: null for
        /// full color, else shades of gray, or black and white by the dithering.
        /// </summary>
        internal static byte[] GetColors(Bitmap bitmap, byte[] rgb, StiImageFormat imageFormat, StiMonochromeDitheringType ditheringType)
        {
            if (imageFormat == StiImageFormat.Color)
                return null;

            rgb = (byte[])rgb.Clone();
            var width = bitmap.Width;
            var height = bitmap.Height;
            var gray = new float[width * height];
            for (var pos = 0; pos < gray.Length; pos++)
                gray[pos] = 0.299f * rgb[pos * 3] + 0.587f * rgb[pos * 3 + 1] + 0.114f * rgb[pos * 3 + 2];

            if (imageFormat == StiImageFormat.Monochrome)
            {
                var bayer = new[,] { { 0, 8, 2, 10 }, { 12, 4, 14, 6 }, { 3, 11, 1, 9 }, { 15, 7, 13, 5 } };
                for (var y = 0; y < height; y++)
                {
                    for (var x = 0; x < width; x++)
                    {
                        var pos = y * width + x;
                        var old = gray[pos];
                        float value;
                        switch (ditheringType)
                        {
                            case StiMonochromeDitheringType.Ordered:
                                value = old > (bayer[y % 4, x % 4] + 0.5f) * 16 ? 255 : 0;
                                break;

                            case StiMonochromeDitheringType.FloydSteinberg:
                                value = old >= 128 ? 255 : 0;
                                var error = old - value;
                                if (x + 1 < width) gray[pos + 1] += error * 7 / 16;
                                if (y + 1 < height)
                                {
                                    if (x > 0) gray[pos + width - 1] += error * 3 / 16;
                                    gray[pos + width] += error * 5 / 16;
                                    if (x + 1 < width) gray[pos + width + 1] += error / 16;
                                }
                                break;

                            default:
                                value = old >= 128 ? 255 : 0;
                                break;
                        }
                        gray[pos] = value;
                    }
                }
            }

            for (var pos = 0; pos < gray.Length; pos++)
            {
                var value = (byte)Math.Max(0, Math.Min(255, Math.Round(gray[pos])));
                rgb[pos * 3] = rgb[pos * 3 + 1] = rgb[pos * 3 + 2] = value;
            }
            return rgb;
        }

        /// <summary>
        /// Returns a black and white bitmap of a bit a pixel of the black and white pixels.
        /// </summary>
        private static Bitmap ToBlackAndWhite(Bitmap source, byte[] rgb)
        {
            var bitmap = new Bitmap(source.Width, source.Height, PixelFormat.Format1bppIndexed);
            var data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
            try
            {
                var bits = new byte[data.Stride * bitmap.Height];
                for (var y = 0; y < bitmap.Height; y++)
                    for (var x = 0; x < bitmap.Width; x++)
                        if (rgb[(y * bitmap.Width + x) * 3] != 0)
                            bits[y * data.Stride + x / 8] |= (byte)(0x80 >> (x % 8));
                Marshal.Copy(bits, 0, data.Scan0, bits.Length);
            }
            finally
            {
                bitmap.UnlockBits(data);
            }
            return bitmap;
        }
        #endregion
    }
}
