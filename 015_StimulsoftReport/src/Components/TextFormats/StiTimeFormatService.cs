using System;
using System.Globalization;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Components.TextFormats
{
    /// <summary>
    /// Describes the time format: the string of the format is a .NET date and time format string.
    /// </summary>
    [StiWpfFormatEditor("Stimulsoft.Report.WpfDesign.StiTimeEditor, Stimulsoft.Report.WpfDesign")]
    public class StiTimeFormatService : StiFormatService
    {
        #region StiService override
        public override string ServiceName => StiLocalization.Get("FormFormatEditor", "Time");
        #endregion

        #region Properties
        public override int Position => 5;

        public override object Sample => DateTime.Now;
        #endregion

        #region Methods
        public override string Format(object value)
        {
            if (value == null || value == DBNull.Value)
                return string.Empty;

            if (value is DateTimeOffset offset)
                value = offset.DateTime;

            if (value is string str)
            {
                DateTime parsed;
                if (DateTime.TryParse(str, CultureInfo.CurrentCulture, DateTimeStyles.None, out parsed))
                    value = parsed;
            }

            try
            {
                if (value is DateTime dateTime)
                    return dateTime.ToString(StringFormat, CultureInfo.CurrentCulture);

                if (value is TimeSpan timeSpan)
                    return DateTime.MinValue.Add(timeSpan).ToString(StringFormat, CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
            }

            return base.Format(value);
        }
        #endregion

        #region this
        public StiTimeFormatService() : this("t")
        {
        }

        public StiTimeFormatService(string stringFormat)
        {
            this.StringFormat = stringFormat;
        }
        #endregion
    }
}
