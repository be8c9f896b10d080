using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Markdown.Rendering;

/// <summary>
/// Loads the images a Markdown text names (local file, URL or data URI) and keeps them, so that
/// layout, painting and every export share one download. Images handed out stay owned by the
/// cache: callers draw them but do not dispose them.
/// </summary>
public static class StiImageCache
{
    #region Consts
    /// <summary>
    /// Each cache is emptied when it grows past this count; the entries are left to the garbage
    /// collector because callers may still hold them.
    /// </summary>
    private const int MaxEntries = 64;
    #endregion

    #region Fields
    private static readonly object lockObject = new object();
    private static readonly Dictionary<string, byte[]> bytesCache = new Dictionary<string, byte[]>();
    private static readonly Dictionary<string, Size> sizeCache = new Dictionary<string, Size>();
    private static readonly Dictionary<string, Image> imageCache = new Dictionary<string, Image>();
    #endregion

    #region Methods
    /// <summary>
    /// The raw bytes of the image, or null when the source cannot be read. Failed loads are not
    /// kept, so a later call tries again.
    /// </summary>
    public static byte[] GetBytes(string source)
    {
        if (string.IsNullOrWhiteSpace(source))
            return null;

        lock (lockObject)
        {
            if (bytesCache.TryGetValue(source, out var cached))
                return cached;
        }

        var bytes = File.Exists(source) ? File.ReadAllBytes(source) : StiBytesFromURL.TryLoad(source);
        if (bytes == null || bytes.Length == 0)
            return null;

        lock (lockObject)
        {
            if (bytesCache.Count >= MaxEntries)
                bytesCache.Clear();

            bytesCache[source] = bytes;
        }
        return bytes;
    }

    /// <summary>
    /// The natural size of the image in pixels, or an empty size when it cannot be loaded or
    /// decoded.
    /// </summary>
    public static Size GetSize(string source)
    {
        if (string.IsNullOrWhiteSpace(source))
            return Size.Empty;

        lock (lockObject)
        {
            if (sizeCache.TryGetValue(source, out var cached))
                return cached;
        }

        var bytes = GetBytes(source);
        if (bytes == null)
            return Size.Empty;

        Size size;
        using (var image = StiImageConverter.TryBytesToImage(bytes))
        {
            if (image == null)
                return Size.Empty;

            size = image.Size;
        }

        lock (lockObject)
        {
            if (sizeCache.Count >= MaxEntries)
                sizeCache.Clear();

            sizeCache[source] = size;
        }
        return size;
    }

    /// <summary>
    /// The image scaled to exactly width by height pixels, or null when it cannot be loaded or
    /// decoded. The same instance is returned for the same source and size.
    /// </summary>
    public static Image GetImage(string source, int width, int height)
    {
        if (string.IsNullOrWhiteSpace(source) || width <= 0 || height <= 0)
            return null;

        var key = source + "|" + width + "|" + height;
        lock (lockObject)
        {
            if (imageCache.TryGetValue(key, out var cached))
                return cached;
        }

        var bytes = GetBytes(source);
        if (bytes == null)
            return null;

        // Metafiles are drawn at the asked size by the converter; bitmaps keep their own size and
        // are scaled here.
        var image = StiImageConverter.TryBytesToImage(bytes, width, height, true, false);
        if (image == null)
            return null;

        if (image.Width != width || image.Height != height)
        {
            var bitmap = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.DrawImage(image, new Rectangle(0, 0, width, height));
            }
            image.Dispose();
            image = bitmap;
        }

        lock (lockObject)
        {
            if (imageCache.Count >= MaxEntries)
                imageCache.Clear();

            imageCache[key] = image;
        }
        return image;
    }
    #endregion
}
