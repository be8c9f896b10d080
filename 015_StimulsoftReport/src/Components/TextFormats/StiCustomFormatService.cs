using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Components.TextFormats
{
    /// <summary>
    /// Describes the custom format: the string of the format is any .NET format string.
    /// </summary>
    [StiWpfFormatEditor("Stimulsoft.Report.WpfDesign.StiCustomEditor, Stimulsoft.Report.WpfDesign")]
    public class StiCustomFormatService : StiFormatService
    {
        #region StiService override
        public override string ServiceName => StiLocalization.Get("FormFormatEditor", "Custom");
        #endregion

        #region Properties
        public override int Position => 7;

        public override object Sample => 1234.5678;

        /// <summary>
        /// The string of the format is a variable reference when it is written in braces, like "{MyFormat}".
        /// </summary>
        public override bool IsFormatStringFromVariable
        {
            get
            {
                var format = StringFormat?.Trim();
                return !string.IsNullOrEmpty(format) && format.Length > 2 && format.StartsWith("{") && format.EndsWith("}");
            }
        }
        #endregion

        #region Methods
        public override string Format(object value)
        {
            if (IsFormatStringFromVariable)
                return value?.ToString() ?? string.Empty;

            return base.Format(value);
        }
        #endregion

        #region this
        public StiCustomFormatService() : this(string.Empty)
        {
        }

        public StiCustomFormatService(string stringFormat)
        {
            this.StringFormat = stringFormat;
        }
        #endregion
    }
}
