/*
 * Returns a fixed list of text encodings for selection. Each entry is a table whose key is the
 * code page as a string and whose value is the encoding's display name.
 */
using System.Collections;
using System.Text;

namespace Stimulsoft.Client.Web
{
    internal class StiEncodingDataCollection
    {
        /// <summary>
        /// The parameter order is reversed: the display value comes first and the key second.
        /// </summary>
        private static Hashtable Item(string value, string key)
        {
            var item = new Hashtable();
            item["key"] = key;
            item["value"] = value;
            return item;
        }

        public static ArrayList GetItems()
        {
            // Encoding.Default depends on the system, so the first entry varies by machine and may
            // repeat a code page listed below, such as 1252.
            return new ArrayList {
                Item(Encoding.Default.EncodingName, Encoding.Default.CodePage.ToString()),
                Item(Encoding.ASCII.EncodingName, Encoding.ASCII.CodePage.ToString()),
                Item(Encoding.BigEndianUnicode.EncodingName, Encoding.BigEndianUnicode.CodePage.ToString()),
                Item(Encoding.Unicode.EncodingName, Encoding.Unicode.CodePage.ToString()),
                Item(Encoding.UTF7.EncodingName, Encoding.UTF7.CodePage.ToString()),
                Item(Encoding.UTF8.EncodingName, Encoding.UTF8.CodePage.ToString()),
                Item(Encoding.GetEncoding(1250).EncodingName, "1250"),
                Item(Encoding.GetEncoding(1251).EncodingName, "1251"),
                Item(Encoding.GetEncoding(1252).EncodingName, "1252"),
                Item(Encoding.GetEncoding(1253).EncodingName, "1253"),
                Item(Encoding.GetEncoding(1254).EncodingName, "1254"),
                Item(Encoding.GetEncoding(1255).EncodingName, "1255"),
                Item(Encoding.GetEncoding(1256).EncodingName, "1256")
            };
        }
    }
}
