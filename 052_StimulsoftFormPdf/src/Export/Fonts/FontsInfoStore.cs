/*
 * Keeps gzip-compressed font metric blobs in a process-wide table keyed by font name and turns
 * them into FontInfo objects on demand. Blobs are registered through the static
 * LoadFontInfoToStore overloads. Each instance decodes a blob the first time GetFontInfo asks for
 * that name and keeps the result in its own cache. Decoding reads a 14-byte flag header, then up
 * to four style sections in the order regular, bold, italic, bold italic, each built from
 * length-prefixed blocks read with ReadBlock.
 */
#region Using
using System;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.IO.Compression;
using System.Collections;
using Stimulsoft.Base;
using Stimulsoft.Form.Pdf.Export.Fonts.Structures;
#endregion

namespace Stimulsoft.Form.Pdf.Export.Fonts
{
    internal class FontsInfoStore
    {
        /// <summary>
        /// Shared by all instances; registering under a name that is already present replaces the
        /// earlier blob through the indexer instead of throwing.
        /// </summary>
        private static Hashtable Store = new Hashtable();

        /// <summary>
        /// Decoded FontInfo per font name for this instance, so a blob is decompressed at most once
        /// per instance; Clear empties only this cache, while ClearFontsInfoStore empties the
        /// shared table.
        /// </summary>
        private Hashtable Cache;

        internal static void LoadFontInfoToStore(string fontName, byte[] data)
        {
            FontsInfoStore.Store[fontName] = data;
        }

        internal static void LoadFontInfoToStore(string fontName, Stream stream)
        {
            // The buffer is sized from the stream's total length, so the stream is expected to be
            // positioned at its start.
            var data = new byte[stream.Length];
            stream.Read(data, 0, data.Length);

            FontsInfoStore.Store[fontName] = data;
        }

        internal static void LoadFontInfoToStore(string fontName, string path)
        {
            var fs = new FileStream(path, FileMode.Open, FileAccess.Read);
            var data = new byte[fs.Length];
            fs.Read(data, 0, data.Length);
            fs.Close();

            FontsInfoStore.Store[fontName] = data;
        }

        internal static void ClearFontsInfoStore()
        {
            FontsInfoStore.Store.Clear();
        }

        internal void Clear()
        {
            this.Cache.Clear();
        }

        internal FontInfo GetFontInfo(Font font)
        {
            // Stays null when the name is in neither table, and null is then what the caller gets.
            var fontInfo = (FontInfo)null;
            if (this.Cache.ContainsKey(font.Name))
            {
                fontInfo = (FontInfo)this.Cache[font.Name];
            }
            else if (FontsInfoStore.Store.ContainsKey(font.Name))
            {
                fontInfo = new FontInfo();
                var data = (byte[])FontsInfoStore.Store[font.Name];
                var ms = new MemoryStream(data);
                // Passing true keeps ms open when gs is closed, which is why ms is closed
                // separately afterwards.
                var gs = new GZipStream(ms, CompressionMode.Decompress, true);

                // The stream opens with a 14-byte header. Bytes 6..9 are the per-style bold flags
                // and bytes 10..13 the italic ones, where the character '1' marks it as synthesized.
                data = new byte[14];
                ReadBlock(gs, data, 14);
                fontInfo.StylesInfo[0].NeedSyntBold = data[6] == '1';
                fontInfo.StylesInfo[1].NeedSyntBold = data[7] == '1';
                fontInfo.StylesInfo[2].NeedSyntBold = data[8] == '1';
                fontInfo.StylesInfo[3].NeedSyntBold = data[9] == '1';

                fontInfo.StylesInfo[0].NeedSyntItalic = data[10] == '1';
                fontInfo.StylesInfo[1].NeedSyntItalic = data[11] == '1';
                fontInfo.StylesInfo[2].NeedSyntItalic = data[12] == '1';
                fontInfo.StylesInfo[3].NeedSyntItalic = data[13] == '1';

                // Sections follow in the same style order as the header flags, and a style may
                // contribute no section, so these calls must stay in this order to stay aligned
                // with the stream.
                ReadFontStyle(gs, fontInfo, 0);
                ReadFontStyle(gs, fontInfo, 1);
                ReadFontStyle(gs, fontInfo, 2);
                ReadFontStyle(gs, fontInfo, 3);
                gs.Close();
                ms.Close();

                // Cached under the name alone, so the bold and italic variants of one family share
                // a single FontInfo object.
                this.Cache.Add(font.Name, fontInfo);
            }

            if (fontInfo != null)
            {
                // Bold adds 1 and italic adds 2, giving 0..3 in the StylesInfo order; a bold
                // italic font yields 3. SetIndex is called on the shared cached object on every
                // call, not just on the first decode.
                int index = 0;
                if (font.Bold) index++;
                if (font.Italic) index += 2;

                fontInfo.SetIndex(index);
            }

            return fontInfo;
        }

        private static void ReadBlock(Stream stream, byte[] buffer, int count)
        {
            // GZipStream can return fewer bytes than asked, so reads repeat until count bytes have
            // arrived; for count 14 that may be reads of 10 and then 4. At end of stream the loop
            // stops and the rest of the buffer keeps its zeros.
            int total = 0;
            while (total < count)
            {
                int read = stream.Read(buffer, total, count - total);
                if (read <= 0) break;
                total += read;
            }
        }

        private static void ReadFontStyle(GZipStream gs, FontInfo fontInfo, int styleIndex)
        {
            // A style whose bold and italic are both flagged as synthesized has no section in the
            // stream, and its fields are left unset.
            if ((!fontInfo.StylesInfo[styleIndex].NeedSyntBold) || (!fontInfo.StylesInfo[styleIndex].NeedSyntItalic))
            {
                // Each block is preceded by a 9-byte prefix whose 32-bit integer at offset 5 gives
                // the length; BitConverter reads it in the machine's byte order.
                var data = new byte[9];
                ReadBlock(gs, data, 9);

                //access size of OutlineTextMetric
                var size = BitConverter.ToInt32(data, 5);
                data = new byte[size];
                //read array of bytes for OutlineTextMetric
                ReadBlock(gs, data, size);
                fontInfo.StylesInfo[styleIndex].OTM = data;

                //access count of glyphs
                data = new byte[9];
                ReadBlock(gs, data, 9);
                size = BitConverter.ToInt32(data, 5);
                //read array of bytes for glyphs
                data = new byte[size * 2];
                ReadBlock(gs, data, data.Length);

                // The glyph count is in elements, not bytes: a count of 300 means 600 bytes,
                // decoded into 300 ushort values two bytes at a time.
                var glyphs = new ushort[size];
                var offset = 0;
                for (int index = 0; index < size; index++)
                {
                    glyphs[index] = BitConverter.ToUInt16(data, offset);
                    offset += 2;
                }
                fontInfo.StylesInfo[styleIndex].Glyphs = glyphs;

                //access count of widths
                data = new byte[9];
                ReadBlock(gs, data, 9);
                size = BitConverter.ToInt32(data, 5);
                //read array of bytes for widths
                data = new byte[size * 2];
                ReadBlock(gs, data, data.Length);

                // Widths are decoded the same way as the glyphs, two bytes per entry.
                var Widths = new ushort[size];
                offset = 0;
                for (int index = 0; index < size; index++)
                {
                    Widths[index] = BitConverter.ToUInt16(data, offset);
                    offset += 2;
                }
                fontInfo.StylesInfo[styleIndex].Widths = Widths;

                //access count of data
                data = new byte[9];
                ReadBlock(gs, data, 9);
                size = BitConverter.ToInt32(data, 5);
                //read array of bytes for data
                data = new byte[size];
                ReadBlock(gs, data, size);
                // The last block is kept as raw bytes with no decoding.
                fontInfo.StylesInfo[styleIndex].Data = data;
            }
        }


        internal FontsInfoStore()
        {
            this.Cache = new Hashtable();
        }
    }
}
