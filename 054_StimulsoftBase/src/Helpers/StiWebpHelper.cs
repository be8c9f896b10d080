/*
 * Turns WebP bytes into a 32-bit ARGB Bitmap. ConvertWebpToImage checks the header, then Decode
 * consults a cache keyed by the data array and otherwise invokes the decoder's Decode(byte[],
 * int[]), which returns a pixel buffer and fills the size array. CreateBitmap copies that buffer
 * row by row into a locked bitmap. Assembly loading and method lookup share one lock, and the
 * method lookup result, found or not, is kept for the life of the process.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// Optional WebP support. The decoder lives in the separate Stimulsoft.WebP assembly. This helper
    /// recognizes WebP data, resolves the decoder through reflection (located through StiAssemblyFinder,
    /// without referencing the assembly), and builds the bitmap in memory.
    /// </summary>
    public static class StiWebpHelper
    {
        #region Fields

        public const string AssemblyName = "Stimulsoft.WebP";
        public const string AssemblyVersion = "2026.4.1";

        private const string DecoderTypeName = "Stimulsoft.WebP.StiWebpDecoder";
        /// <summary>
        /// Enough bytes for the RIFF container check: "RIFF" at 0-3, a size at 4-7, "WEBP" at 8-11.
        /// </summary>
        private const int HeaderLength = 12;
        /// <summary>
        /// Larger buffers are returned but not cached; at 4 bytes per pixel this limit is
        /// 16,777,216 pixels, e.g. 4096 by 4096.
        /// </summary>
        private const int MaxCachedPixelsLength = 64 * 1024 * 1024;

        private static Assembly webpAssembly;
        private static readonly object lockObject = new object();
        private static MethodInfo decodeMethod;
        private static bool decodeMethodResolved;
        /// <summary>
        /// Keys compare by reference, so arrays with equal contents decode separately, and an entry
        /// lives only as long as its key array.
        /// </summary>
        private static ConditionalWeakTable<byte[], StiWebpDecodedImage> cache = new ConditionalWeakTable<byte[], StiWebpDecodedImage>();

        #endregion

        #region Properties

        public static Assembly WebpAssembly
        {
            get
            {
                lock (lockObject)
                {
                    // Once TryToLoadAssembly is true, a failed load is not retried until a caller
                    // sets it back to false.
                    if (webpAssembly == null && !TryToLoadAssembly)
                    {
                        try
                        {
                            TryToLoadAssembly = true;
                            webpAssembly = StiAssemblyFinder.GetAssembly(AssemblyName + ".dll", true);

                            if (webpAssembly == null)
                            {
                                // With a current account, a package download is attempted and the
                                // lookup repeated; download errors are ignored and leave the
                                // assembly null.
                                if (Stimulsoft.Base.Server.StiAccountSettings.CurrentAccount != null)
                                {
                                    try
                                    {
                                        var nugetDownload = Stimulsoft.Base.Server.StiAccountSettings.CurrentAccount.AccountCreater.GetNuGetDownloader();
                                        nugetDownload.RunDownloadWebp();

                                        webpAssembly = StiAssemblyFinder.GetAssembly(AssemblyName + ".dll", true);
                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                {
                                    // Without an account, the not-found provider, if one exists,
                                    // is given the missing file name.
                                    var notFoundProvider = Exceptions.StiNotFoundProviderCreater.GetNotFoundProvider();
                                    notFoundProvider?.Show(AssemblyName + ".dll");
                                }
                            }
                        }
                        catch
                        {
                            // TryToLoadAssembly is already true here, so this failure is not
                            // retried on the next read.
                            return null;
                        }
                    }

                    return webpAssembly;
                }
            }
        }

        /// <summary>
        /// Reads the field without the lock and without starting a load.
        /// </summary>
        public static bool IsWebpAssemblyLoaded => webpAssembly != null;

        public static bool TryToLoadAssembly { get; set; }

        #endregion

        #region Methods
        private static MethodInfo DecodeMethod
        {
            get
            {
                lock (lockObject)
                {
                    if (!decodeMethodResolved)
                    {
                        // Set before the lookup, so a failed lookup leaves decodeMethod null for
                        // good.
                        decodeMethodResolved = true;
                        // Reading WebpAssembly may start the load above; it takes the same
                        // lockObject, and Monitor locks are re-entrant, so this nested lock does
                        // not block.
                        var type = WebpAssembly?.GetType(DecoderTypeName);
                        decodeMethod = type?.GetMethod("Decode", new Type[] { typeof(byte[]), typeof(int[]) });
                    }
                    return decodeMethod;
                }
            }
        }

        /// <summary>
        /// Whether the data begins with the RIFF/WEBP container header.
        /// </summary>
        public static bool IsWebp(byte[] data)
        {
            if (data == null || data.Length < HeaderLength)
                return false;

            // Bytes 4-7, the RIFF chunk size, are not checked.
            return data[0] == (byte)'R' && data[1] == (byte)'I' && data[2] == (byte)'F' && data[3] == (byte)'F' &&
                   data[8] == (byte)'W' && data[9] == (byte)'E' && data[10] == (byte)'B' && data[11] == (byte)'P';
        }

        /// <summary>
        /// Whether the file exists and contains WebP data.
        /// </summary>
        public static bool IsWebpFile(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                return false;

            try
            {
                var header = new byte[HeaderLength];
                using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // A short read is treated as not WebP, even if the file holds more bytes.
                    if (stream.Read(header, 0, HeaderLength) < HeaderLength)
                        return false;
                }
                return IsWebp(header);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Converts WebP data into an Image, or null when the data is not a supported WebP image.
        /// </summary>
        public static Image ConvertWebpToImage(byte[] data)
        {
            if (!IsWebp(data))
                return null;

            var decoded = Decode(data);
            if (decoded == null)
                return null;

            return CreateBitmap(decoded.Pixels, decoded.Width, decoded.Height);
        }

        public static void ClearCache()
        {
            lock (lockObject)
            {
                // Replacing the table drops every entry at once instead of removing keys one by
                // one.
                cache = new ConditionalWeakTable<byte[], StiWebpDecodedImage>();
            }
        }

        private static StiWebpDecodedImage Decode(byte[] data)
        {
            // A hit returns the same decoded object handed to earlier callers of this array.
            if (cache.TryGetValue(data, out var cached))
                return cached;

            var method = DecodeMethod;
            if (method == null)
                return null;

            try
            {
                var size = new int[2];
                // The target is null, so the resolved Decode must be static.
                var pixels = method.Invoke(null, new object[] { data, size }) as byte[];
                if (pixels == null)
                    return null;

                var decoded = new StiWebpDecodedImage(pixels, size[0], size[1]);

                if (pixels.Length <= MaxCachedPixelsLength)
                {
                    try
                    {
                        // Add throws ArgumentException when the key already exists, as when
                        // another thread cached this array first; this thread's result is still
                        // returned.
                        cache.Add(data, decoded);
                    }
                    catch (ArgumentException) //lost a race with another thread
                    {
                    }
                }
                return decoded;
            }
            catch
            {
                return null;
            }
        }

        private static Image CreateBitmap(byte[] pixels, int width, int height)
        {
            // Needs at least 4 bytes per pixel, e.g. 10 by 5 needs 200 bytes; trailing extra bytes
            // are ignored.
            if (width <= 0 || height <= 0 || pixels.Length < width * height * 4)
                return null;

            const int pixelFormat = (int)PixelFormat.Format32bppArgb;
            int stride = width * 4;

            var bitmap = new Bitmap(width, height, (PixelFormat)pixelFormat);

            try
            {
                var rectangle = new Rectangle(0, 0, width, height);
                var bitmapData = bitmap.LockBits(rectangle, ImageLockMode.WriteOnly, (PixelFormat)pixelFormat);

                try
                {
                    // Source rows are packed at width * 4 bytes while the bitmap's Stride may
                    // differ, so each row is copied at its own offset on both sides.
                    for (int y = 0; y < height; y++)
                    {
                        Marshal.Copy(pixels, y * stride, IntPtr.Add(bitmapData.Scan0, y * bitmapData.Stride), stride);
                    }
                }
                finally
                {
                    // Unlocking in finally releases the bits even when a copy fails, before the
                    // catch disposes the bitmap.
                    bitmap.UnlockBits(bitmapData);
                }
            }
            catch
            {
                bitmap.Dispose();
                return null;
            }

            return bitmap;
        }
        #endregion
    }
}
