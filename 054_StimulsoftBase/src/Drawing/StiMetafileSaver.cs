using System;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Writes a metafile to a stream as an enhanced metafile (.emf). GDI+ has no EMF encoder, so the
    /// bytes are read with GetEnhMetaFileBits of gdi32; where gdi32 (or the metafile handle) is not
    /// there, the metafile is saved with the encoder that the platform offers for it.
    /// </summary>
    public static class StiMetafileSaver
    {
        #region Methods
        public static void Save(Stream stream, Metafile metafile)
        {
            if (metafile == null) return;

            byte[] bytes;
            try
            {
                bytes = GetEnhMetafileBytes(metafile);
            }
            catch (DllNotFoundException)
            {
                bytes = null;
            }
            catch (EntryPointNotFoundException)
            {
                bytes = null;
            }
            catch (NotImplementedException)
            {
                bytes = null;
            }

            if (bytes != null)
                stream.Write(bytes, 0, bytes.Length);
            else
                metafile.Save(stream, ImageFormat.Emf);
        }

        /// <summary>
        /// Reads the EMF bytes from a copy of the metafile: GetHenhmetafile leaves the Metafile object
        /// it is called on unusable, and the caller keeps using its own.
        /// </summary>
        private static byte[] GetEnhMetafileBytes(Metafile metafile)
        {
            using (var copy = (Metafile)metafile.Clone())
            {
                var handle = copy.GetHenhmetafile();
                if (handle == IntPtr.Zero) return null;

                try
                {
                    var size = GetEnhMetaFileBits(handle, 0, null);
                    if (size == 0) return null;

                    var bytes = new byte[size];
                    return GetEnhMetaFileBits(handle, size, bytes) == size ? bytes : null;
                }
                finally
                {
                    DeleteEnhMetaFile(handle);
                }
            }
        }
        #endregion

        #region Native
        [DllImport("gdi32.dll")]
        private static extern uint GetEnhMetaFileBits(IntPtr hemf, uint cbBuffer, [Out] byte[] lpbBuffer);

        [DllImport("gdi32.dll")]
        private static extern bool DeleteEnhMetaFile(IntPtr hemf);
        #endregion
    }
}
