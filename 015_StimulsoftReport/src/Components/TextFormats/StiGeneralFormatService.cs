using System;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Components.TextFormats
{
    /// <summary>
    /// Describes the general format: values are shown as they are.
    /// </summary>
    public class StiGeneralFormatService : StiFormatService
    {
        #region Fields.Static
        /// <summary>
        /// The shared instance of the general format.
        /// </summary>
        public static StiGeneralFormatService Default { get; } = new StiGeneralFormatService();
        #endregion

        #region StiService override
        /// <summary>
        /// Gets a service name.
        /// </summary>
        public override string ServiceName => StiLocalization.Get("FormFormatEditor", "General");
        #endregion

        #region Properties
        public override int Position => 0;

        public override object Sample => 1234.5;

        public override string NativeFormatString => "{0}";
        #endregion

        #region Methods
        public override string Format(object value)
        {
            if (value == null || value == DBNull.Value)
                return string.Empty;

            return value.ToString();
        }
        #endregion

        #region this
        public StiGeneralFormatService()
        {
            this.StringFormat = "G";
        }
        #endregion
    }
}
