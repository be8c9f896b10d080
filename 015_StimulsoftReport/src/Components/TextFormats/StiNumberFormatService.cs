using System.ComponentModel;
using System.Globalization;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components.TextFormats
{
    /// <summary>
    /// Describes the number format: digits, separators, grouping and the pattern of negative numbers.
    /// </summary>
    [StiWpfFormatEditor("Stimulsoft.Report.WpfDesign.StiNumberEditor, Stimulsoft.Report.WpfDesign")]
    public class StiNumberFormatService : StiFormatService
    {
        #region StiService override
        public override string ServiceName => StiLocalization.Get("FormFormatEditor", "Number");
        #endregion

        #region Properties
        public override int Position => 1;

        public override object Sample => -1234.5678;

        /// <summary>
        /// Gets the letter of the standard numeric format which this service uses.
        /// </summary>
        protected virtual string FormatLetter => "N";

        public override string NativeFormatString => "{0:" + FormatLetter + DecimalDigits + "}";

        /// <summary>
        /// Gets or sets the pattern of negative numbers (NumberFormatInfo.NumberNegativePattern for numbers).
        /// </summary>
        [StiSerializable]
        [DefaultValue(1)]
        public virtual int NegativePattern { get; set; } = 1;

        /// <summary>
        /// Gets or sets the settings that the format sets itself instead of taking them from the culture.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiTextFormatState.None)]
        public virtual StiTextFormatState State { get; set; } = StiTextFormatState.None;

        /// <summary>
        /// Gets or sets the number of decimal places.
        /// </summary>
        [StiSerializable]
        [DefaultValue(2)]
        public virtual int DecimalDigits { get; set; } = 2;

        /// <summary>
        /// Gets or sets the string which separates the integer and the decimal part.
        /// </summary>
        [StiSerializable]
        [DefaultValue(".")]
        public virtual string DecimalSeparator { get; set; } = ".";

        /// <summary>
        /// Gets or sets the string which separates the groups of digits.
        /// </summary>
        [StiSerializable]
        [DefaultValue(",")]
        public virtual string GroupSeparator { get; set; } = ",";

        /// <summary>
        /// Gets or sets the number of digits in each group.
        /// </summary>
        [StiSerializable]
        [DefaultValue(3)]
        public virtual int GroupSize { get; set; } = 3;

        /// <summary>
        /// Gets or sets a value which indicates whether the groups of digits are separated.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public virtual bool UseGroupSeparator { get; set; } = true;

        /// <summary>
        /// Gets or sets a value which indicates whether the settings of the current culture are used
        /// instead of the separators and patterns of this format.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public virtual bool UseLocalSetting { get; set; } = true;
        #endregion

        #region Methods
        /// <summary>
        /// Builds the number format info which formats the values.
        /// </summary>
        protected virtual NumberFormatInfo GetNumberFormatInfo()
        {
            var info = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            info.NumberDecimalDigits = DecimalDigits;

            if (!UseLocalSetting)
            {
                if (!string.IsNullOrEmpty(DecimalSeparator))
                    info.NumberDecimalSeparator = DecimalSeparator;

                info.NumberGroupSeparator = GroupSeparator ?? string.Empty;
                info.NumberGroupSizes = new[] { GroupSize };
                if (NegativePattern >= 0 && NegativePattern <= 4)
                    info.NumberNegativePattern = NegativePattern;
            }

            if (!UseGroupSeparator)
                info.NumberGroupSizes = new[] { 0 };

            return info;
        }

        public override string Format(object value)
        {
            decimal number;
            if (!TryGetNumber(value, out number))
                return base.Format(value);

            return number.ToString(FormatLetter + DecimalDigits, GetNumberFormatInfo());
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyInt(nameof(NegativePattern), NegativePattern, -1);
            jObject.AddPropertyInt(nameof(DecimalDigits), DecimalDigits, 2);
            jObject.AddPropertyString(nameof(DecimalSeparator), DecimalSeparator, ".");
            jObject.AddPropertyString(nameof(GroupSeparator), GroupSeparator, ",");
            jObject.AddPropertyInt(nameof(GroupSize), GroupSize, 3);
            jObject.AddPropertyBool(nameof(UseGroupSeparator), UseGroupSeparator, true);
            jObject.AddPropertyBool(nameof(UseLocalSetting), UseLocalSetting, true);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(NegativePattern):
                        this.NegativePattern = StiJsonReportObjectHelper.DeserializeInt(property);
                        break;

                    case nameof(DecimalDigits):
                        this.DecimalDigits = StiJsonReportObjectHelper.DeserializeInt(property);
                        break;

                    case nameof(DecimalSeparator):
                        this.DecimalSeparator = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(GroupSeparator):
                        this.GroupSeparator = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(GroupSize):
                        this.GroupSize = StiJsonReportObjectHelper.DeserializeInt(property);
                        break;

                    case nameof(UseGroupSeparator):
                        this.UseGroupSeparator = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case nameof(UseLocalSetting):
                        this.UseLocalSetting = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;
                }
            }
        }
        #endregion

        #region this
        public StiNumberFormatService()
        {
            this.StringFormat = "N";
        }

        #endregion
    }
}
