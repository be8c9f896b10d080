using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Win
{
    /// <summary>
    /// An item of the drop-down list of an input of the parameters panel: the key that the variable
    /// takes and the label that the list shows.
    /// </summary>
    public class StiDialogInfoValue
    {
        #region Properties
        public object Key { get; set; }

        public string Value { get; set; }

        public object ValueBinding { get; set; }

        /// <summary>
        /// Gets or sets whether the input of the item takes values that the user types (null when not told).
        /// </summary>
        public bool? AllowUserValues { get; set; }

        /// <summary>
        /// Gets or sets whether the key is a date or a time, written in the Culture where the item has no label.
        /// </summary>
        public bool IsDateTime { get; set; }

        public System.Globalization.CultureInfo Culture { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the label, or the key when the label is empty or the key is asked for.
        /// </summary>
        public string GetString(StiVariable variable = null, bool isKeyRequired = false)
        {
            if (!string.IsNullOrEmpty(Value) && !isKeyRequired)
                return Value;

            if (IsDateTime && Key is System.IFormattable formattable)
                return formattable.ToString(null, Culture);

            return Key?.ToString() ?? string.Empty;
        }

        public override string ToString()
        {
            return GetString();
        }
        #endregion

        public StiDialogInfoValue()
        {
        }

        public StiDialogInfoValue(object key, string value)
        {
            this.Key = key;
            this.Value = value;
        }

        public StiDialogInfoValue(object key, string value, object valueBinding)
            : this(key, value)
        {
            this.ValueBinding = valueBinding;
        }

        public StiDialogInfoValue(object key, string value, object valueBinding, System.Globalization.CultureInfo culture)
            : this(key, value, valueBinding)
        {
            this.Culture = culture;
        }

        public StiDialogInfoValue(object key, string value, object valueBinding, bool allowUserValues)
            : this(key, value, valueBinding)
        {
            this.AllowUserValues = allowUserValues;
        }
    }
}
