/*
 * Holds compressed font metric blobs in a table keyed by font name that every instance shares, and
 * turns them into FontInfo objects on demand. The static loaders put raw bytes into that shared
 * table. Each instance decodes a blob the first time a name is requested and keeps the result in
 * its own cache. Decoding gunzips the blob, reads a 14-byte header of synthetic-style flags, then
 * reads up to four per-style sections in sequence. Every lookup then selects the active style from
 * the font's Bold and Italic flags.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Drawing;


namespace Stimulsoft.Form.Pdf.Export
{
    internal class FontsInfoStore
    {
        #region Fields
        /// <summary>
        /// Loading under an existing name replaces its bytes, but an instance that has already
        /// cached that name keeps returning its old decoded FontInfo.
        /// </summary>
        private static Hashtable Store = new Hashtable();
        /// <summary>
        /// Decoded FontInfo per font name for this instance only; GetFontInfo fills it and Clear
        /// empties it.
        /// </summary>
        private Hashtable Cache;
        #endregion

        #region Methods.Static
        internal static void LoadFontInfoToStore(string fontName, byte[] data)
        {
            Store[fontName] = data;
        }

        internal static void LoadFontInfoToStore(string fontName, Stream stream)
        {
            // The buffer is sized to the stream's full Length, so the stream must report a length
            // and is read from its current position.
            var data = new byte[stream.Length];
            stream.Read(data, 0, data.Length);
            Store[fontName] = data;
        }

        internal static void LoadFontInfoToStore(string fontName, string path)
        {
            var fs = new FileStream(path, FileMode.Open, FileAccess.Read);           
            var data = new byte[fs.Length];
            fs.Read(data, 0, data.Length);
            fs.Close();
            Store[fontName] = data;
        }

        internal static void ClearFontsInfoStore()
        {
            Store.Clear();
        }
        #endregion

        #region Methods
        internal void Clear()
        {
            Cache.Clear();
        }

        internal FontInfo GetFontInfo(Font font)
        {
        
            FontInfo fontInfo = null;
            // Checking the cache first means each blob is decompressed at most once per name per
            // instance.
            if (Cache.ContainsKey(font.Name))
                fontInfo = (FontInfo)Cache[font.Name];

            else if (Store.ContainsKey(font.Name))
            {
                fontInfo = new FontInfo();
                var data = (byte[])Store[font.Name];
                var ms = new MemoryStream(data);

                // leaveOpen is true, so closing gs leaves ms open, and ms is closed separately
                // afterwards.
                var gs = new GZipStream(ms, CompressionMode.Decompress, true);

                // The first six header bytes are read only to advance the stream and are not used.
                data = new byte[14];
                ReadFully(gs, data, 14);

                // Bytes 6 to 9 of the 14-byte header hold the synthetic bold flag of each style and
                // bytes 10 to 13 its synthetic italic flag, in the order regular, bold, italic, bold
                // italic, matching the index built below. A flag of '1' marks it as set.
                fontInfo.StylesInfo[0].NeedSyntBold = data[6] == '1';
                fontInfo.StylesInfo[1].NeedSyntBold = data[7] == '1';
                fontInfo.StylesInfo[2].NeedSyntBold = data[8] == '1';
                fontInfo.StylesInfo[3].NeedSyntBold = data[9] == '1';

                fontInfo.StylesInfo[0].NeedSyntItalic = data[10] == '1';
                fontInfo.StylesInfo[1].NeedSyntItalic = data[11] == '1';
                fontInfo.StylesInfo[2].NeedSyntItalic = data[12] == '1';
                fontInfo.StylesInfo[3].NeedSyntItalic = data[13] == '1';

                // The gzip stream can only be read forward, so the styles must be read in this
                // order.
                ReadFontStyle(gs, fontInfo, 0);
                ReadFontStyle(gs, fontInfo, 1);
                ReadFontStyle(gs, fontInfo, 2);
                ReadFontStyle(gs, fontInfo, 3);

                gs.Close();
                ms.Close();

                Cache.Add(font.Name, fontInfo);
            }

            // A font name with no stored blob returns null without setting an index.
            if (fontInfo != null)
            {
                // Bold adds 1 and Italic adds 2, so bold italic gives 3, which matches the
                // regular, bold, italic, bold italic order of StylesInfo. The same cached object
                // serves every style of a name, so it keeps the index from the latest call.
                int index = 0;
                if (font.Bold)
                    index++;

                if (font.Italic)
                    index += 2;

                fontInfo.SetIndex(index);
            }
            
            return fontInfo;
        }              

        /// <summary>
        /// Loops because one Read may return fewer bytes than requested. At end of stream it stops
        /// early and leaves the rest of the buffer zeroed.
        /// </summary>
        private static void ReadFully(Stream stream, byte[] buffer, int count)
        {
            int offset = 0;
            while (offset < count)
            {
                int read = stream.Read(buffer, offset, count - offset);
                if (read <= 0)
                    break;
                offset += read;
            }
        }

        private static void ReadFontStyle(GZipStream gs, FontInfo fontInfo, int styleIndex)
        {
            // Sections exist only for a style that does not need both synthetic bold and synthetic
            // italic. When both flags are set, nothing is read for it.
            if (!fontInfo.StylesInfo[styleIndex].NeedSyntBold || !fontInfo.StylesInfo[styleIndex].NeedSyntItalic)
            {
                //OTM
                {
                    var data = new byte[9];
                    ReadFully(gs, data, 9);
                    // Each section has a 9-byte header whose last four bytes hold a count in
                    // machine byte order, as BitConverter reads it.
                    var length = BitConverter.ToInt32(data, 5);
                    var _OTM = new byte[length];
                    ReadFully(gs, _OTM, length);

                    fontInfo.StylesInfo[styleIndex].OTM = _OTM;
                }

                //Glyphs
                {
                    var data = new byte[9];
                    ReadFully(gs, data, 9);
                    var size = BitConverter.ToInt32(data, 5);
                    // The count is in 16-bit values, so size 3 reads 6 bytes and yields 3 ushorts.
                    var scans = new byte[size * 2];
                    ReadFully(gs, scans, scans.Length);
                    var glyphs = new ushort[size];
                    int index = 0;
                    for (int i = 0; i < size; i++)
                    {
                        glyphs[i] = BitConverter.ToUInt16(scans, index);
                        index += 2;
                    }

                    fontInfo.StylesInfo[styleIndex].Glyphs = glyphs;
                }

                //Widths
                {
                    var data = new byte[9];
                    ReadFully(gs, data, 9);
                    var size = BitConverter.ToInt32(data, 5);
                    var scans = new byte[size * 2];
                    ReadFully(gs, scans, scans.Length);
                    var widths = new ushort[size];
                    int index = 0;
                    for (int i = 0; i < size; i++)
                    {
                        widths[i] = BitConverter.ToUInt16(scans, index);
                        index += 2;
                    }

                    fontInfo.StylesInfo[styleIndex].Widths = widths;
                }

                //Data
                {
                    var data = new byte[9];
                    ReadFully(gs, data, 9);
                    var length = BitConverter.ToInt32(data, 5);
                    var stiData = new byte[length];
                    ReadFully(gs, stiData, length);

                    fontInfo.StylesInfo[styleIndex].Data = stiData;
                }
            }
        }
        #endregion

        #region Constructors
        internal FontsInfoStore()
        {
            Cache = new Hashtable();
        }
        #endregion	
    }
}
