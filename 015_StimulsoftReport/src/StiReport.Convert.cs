using System;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report
{
    public partial class StiReport
    {
        #region Methods.Convert
        /// <summary>
        /// Returns a value as the text of the component which shows it: the compiled GetValue handlers of texts and
        /// the totals of the engine call it. Where applyFormat is set and the sender is a text with a text format,
        /// the value is formatted by it; otherwise the value gives its plain text (a null value an empty text).
        /// </summary>
        public string ToString(object sender, object value, bool applyFormat)
        {
            if (applyFormat && sender is StiText text && text.TextFormat != null)
                return text.TextFormat.Format(value);

            return value == DBNull.Value ? string.Empty : Convert.ToString(value);
        }
        #endregion
    }
}
