/*
 * Builds connection strings for file sources as comma-separated Name=value pairs, with the item
 * key as the first value.
 */
using Stimulsoft.Base;
using System.Text;

namespace Stimulsoft.Server.Objects
{
    public static class StiFileConnectionStringHelper
    {
        #region Methods
        /// <summary>
        /// The separator is written as hex. A raw comma separator would otherwise read as one more
        /// pair delimiter.
        /// </summary>
        public static string GetCsv(string itemKey, int codePage = 0, string separator = ",") => $"Csv={itemKey}, CodePage={codePage}, Separator={StiHexHelper.ConvertStringToHex(separator)}";

        public static string GetDBase(string itemKey, int codePage = 0) => $"DBase={itemKey}, CodePage={codePage}";

        public static string GetExcel(string itemKey, bool firstRowIsHeader) => $"Excel={itemKey}, FirstRowIsHeader={firstRowIsHeader}";

        public static string GetJson(string itemKey) => $"Json={itemKey}";

        /// <summary>
        /// Each part appears only when StiKeyHelper.IsKey accepts its key. With both keys the
        /// result is "Xsd=schema, Xml=data", with one key only that part, and with neither an empty
        /// string.
        /// </summary>
        public static string GetXml(string schemaItemKey, string dataItemKey)
        {
            var key = schemaItemKey;

            var value = new StringBuilder();
            if (StiKeyHelper.IsKey(key)) value = value.AppendFormat("Xsd={0}", key);
            if (StiKeyHelper.IsKey(dataItemKey))
            {
                if (value.Length > 0) value = value.Append(", ");
                value = value.AppendFormat("Xml={0}", dataItemKey);
            }
            return value.ToString();
        }
        #endregion
    }
}
