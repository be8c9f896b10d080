using System;
using System.Linq;

namespace Stimulsoft.Report
{
    internal static class StiListDialogHelper
    {
        /// <summary>
        /// Returns the display values corresponding to <paramref name="list"/>.
        /// The dialog key is matched against list items by value (not by position).
        /// Besides the key matching, the method ends up to be a standard conversion.
        /// </summary>
        public static StringList GetDialogValues(
            IStiList list,
            Dictionary.StiVariable variable,
            string dateTimeFormat = null)
        {
            string[] keys = variable.DialogInfo?.Keys;
            string[] values = variable.DialogInfo?.Values;

            // Without both keys and values, no item gets a caption.
            object[] convertedKeys = keys == null || values == null
                ? []
                : [.. keys.Select(key => ConvertKey(key, list.ListType))];

            StringList dialogValues = [];
            foreach (object item in list)
            {
                // Matching uses Equals on the converted keys, so a key that failed to convert is
                // null and can match a null item. The first matching key wins when keys repeat.
                int index = Array.IndexOf(convertedKeys, item);
                // Values can be shorter than keys, so a key with no caption falls back to plain
                // conversion. Values is never null here, because a match needs non-empty converted
                // keys.
                dialogValues.Add(index >= 0 && index < values.Length
                    ? values[index]
                    : ConvertItem(item, dateTimeFormat));
            }

            return dialogValues;
        }

        private static string ConvertItem(object item, string dateTimeFormat)
        {
            if (item == null)
                return null;

            // Convert.ToDateTime throws when an item is not convertible to a date.
            return string.IsNullOrEmpty(dateTimeFormat)
                ? item.ToString()
                : Convert.ToDateTime(item).ToString(dateTimeFormat);
        }

        private static object ConvertKey(string key, Type itemType)
        {
            try
            {
                return Base.StiConvert.ChangeType(key, itemType);
            }
            catch
            {
                return null;
            }
        }
    }
}
