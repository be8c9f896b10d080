#region Using

using System;
using System.Collections.Generic;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// One item which the user chooses the value of a request-from-user variable from: the key (and,
    /// for a range, the end key), the text which the user sees and whether the item is checked in a list.
    /// </summary>
    public abstract class StiDialogInfoItem
    {
        #region Properties
        /// <summary>
        /// Gets or sets the key of the item: the value which the variable takes (the start of a range).
        /// </summary>
        public object KeyObject { get; set; }

        /// <summary>
        /// Gets or sets the end of the range of a range item.
        /// </summary>
        public object KeyObjectTo { get; set; }

        /// <summary>
        /// Gets or sets the text which the user sees; empty when the key is shown.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the text which the user sees (the same as Value).
        /// </summary>
        public string Label
        {
            get
            {
                return Value;
            }
            set
            {
                Value = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the item is checked in a list.
        /// </summary>
        public bool Checked { get; set; } = true;

        /// <summary>
        /// Gets or sets the values of the binding column which the item was read with, or null.
        /// </summary>
        public List<object> ValueBinding { get; set; }

        /// <summary>
        /// Gets the type which the keys of the item have.
        /// </summary>
        internal abstract Type KeyType { get; }
        #endregion

        #region Methods
        /// <summary>
        /// The text of the item in the designer's lists: its label, else its key (a range as "from - to"), a date
        /// in the date-time type's format.
        /// </summary>
        public string ToString(StiDateTimeType dateTimeType)
        {
            if (!string.IsNullOrEmpty(Value)) return Value;

            var text = KeyToString(KeyObject, dateTimeType);
            return KeyObjectTo == null ? text : text + " - " + KeyToString(KeyObjectTo, dateTimeType);
        }

        private static string KeyToString(object key, StiDateTimeType dateTimeType)
        {
            if (key is DateTime date)
                return dateTimeType == StiDateTimeType.Date ? date.ToShortDateString() : dateTimeType == StiDateTimeType.Time ? date.ToShortTimeString() : date.ToString();

            return key?.ToString() ?? string.Empty;
        }

        protected static T ToKey<T>(object key)
        {
            return key is T value ? value : (T)StiReport.ChangeType(key, typeof(T), true);
        }
        #endregion
    }
}
