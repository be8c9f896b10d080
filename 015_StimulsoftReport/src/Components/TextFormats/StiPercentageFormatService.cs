using System.ComponentModel;
using System.Globalization;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components.TextFormats
{
    /// <summary>
    /// Describes the percentage format: a number format with a symbol and the patterns of positive and negative values.
    /// </summary>
    [StiWpfFormatEditor("Stimulsoft.Report.WpfDesign.StiPercentageEditor, Stimulsoft.Report.WpfDesign")]
    public class StiPercentageFormatService : StiNumberFormatService
    {
        #region StiService override
        public override string ServiceName => StiLocalization.Get("FormFormatEditor", "Percentage");
        #endregion

        #region Properties
        public override int Position => 3;

        public override object Sample => 0.1234;

        protected override string FormatLetter => "P";

        /// <summary>
        /// Gets or sets the pattern of positive values (NumberFormatInfo.PercentPositivePattern).
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        public virtual int PositivePattern { get; set; } = 0;

        /// <summary>
        /// Gets or sets the percentage symbol.
        /// </summary>
        [StiSerializable]
        [DefaultValue("%")]
        public virtual string Symbol { get; set; } = "%";
        #endregion

        #region Methods
        protected override NumberFormatInfo GetNumberFormatInfo()
        {
            var info = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            info.PercentDecimalDigits = DecimalDigits;

            if (!UseLocalSetting)
            {
                if (!string.IsNullOrEmpty(DecimalSeparator))
                    info.PercentDecimalSeparator = DecimalSeparator;

                info.PercentGroupSeparator = GroupSeparator ?? string.Empty;
                info.PercentGroupSizes = new[] { GroupSize };
                if (NegativePattern >= 0 && NegativePattern <= 11)
                    info.PercentNegativePattern = NegativePattern;
                if (PositivePattern >= 0 && PositivePattern <= 3)
                    info.PercentPositivePattern = PositivePattern;
                info.PercentSymbol = Symbol ?? string.Empty;
            }

            if (!UseGroupSeparator)
                info.PercentGroupSizes = new[] { 0 };

            return info;
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyInt(nameof(PositivePattern), PositivePattern, 0);
            jObject.AddPropertyString(nameof(Symbol), Symbol, "%");

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(PositivePattern):
                        this.PositivePattern = StiJsonReportObjectHelper.DeserializeInt(property);
                        break;

                    case nameof(Symbol):
                        this.Symbol = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                }
            }
        }
        #endregion

        #region this
        public StiPercentageFormatService()
        {
            this.StringFormat = "P";
            this.NegativePattern = 0;
        }
        #endregion
    }
}
