using System.ComponentModel;
using System.Globalization;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components.TextFormats
{
    /// <summary>
    /// Describes the currency format: a number format with a symbol and the patterns of positive and negative values.
    /// </summary>
    [StiWpfFormatEditor("Stimulsoft.Report.WpfDesign.StiCurrencyEditor, Stimulsoft.Report.WpfDesign")]
    public class StiCurrencyFormatService : StiNumberFormatService
    {
        #region StiService override
        public override string ServiceName => StiLocalization.Get("FormFormatEditor", "Currency");
        #endregion

        #region Properties
        public override int Position => 2;

        public override object Sample => -1234.5678;

        protected override string FormatLetter => "C";

        /// <summary>
        /// Gets or sets the pattern of positive values (NumberFormatInfo.CurrencyPositivePattern).
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        public virtual int PositivePattern { get; set; } = 0;

        /// <summary>
        /// Gets or sets the currency symbol.
        /// </summary>
        [StiSerializable]
        [DefaultValue("$")]
        public virtual string Symbol { get; set; } = "$";
        #endregion

        #region Methods
        protected override NumberFormatInfo GetNumberFormatInfo()
        {
            var info = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
            info.CurrencyDecimalDigits = DecimalDigits;

            if (!UseLocalSetting)
            {
                if (!string.IsNullOrEmpty(DecimalSeparator))
                    info.CurrencyDecimalSeparator = DecimalSeparator;

                info.CurrencyGroupSeparator = GroupSeparator ?? string.Empty;
                info.CurrencyGroupSizes = new[] { GroupSize };
                if (NegativePattern >= 0 && NegativePattern <= 15)
                    info.CurrencyNegativePattern = NegativePattern;
                if (PositivePattern >= 0 && PositivePattern <= 3)
                    info.CurrencyPositivePattern = PositivePattern;
                info.CurrencySymbol = Symbol ?? string.Empty;
            }

            if (!UseGroupSeparator)
                info.CurrencyGroupSizes = new[] { 0 };

            return info;
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyInt(nameof(PositivePattern), PositivePattern, 0);
            jObject.AddPropertyString(nameof(Symbol), Symbol, "$");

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
        public StiCurrencyFormatService()
        {
            this.StringFormat = "C";
            this.NegativePattern = 0;
        }
        #endregion
    }
}
