using System;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Components.TextFormats
{
    /// <summary>
    /// Describes the boolean format: the values which mean true and false, and the strings which show them.
    /// </summary>
    [StiWpfFormatEditor("Stimulsoft.Report.WpfDesign.StiBooleanEditor, Stimulsoft.Report.WpfDesign")]
    public class StiBooleanFormatService : StiFormatService
    {
        #region StiService override
        public override string ServiceName => StiLocalization.Get("FormFormatEditor", "Boolean");
        #endregion

        #region Properties
        public override int Position => 6;

        public override object Sample => true;

        public override string NativeFormatString => "{0}";

        /// <summary>
        /// Gets or sets the string which means the false value.
        /// </summary>
        [StiSerializable]
        [DefaultValue("False")]
        public virtual string FalseValue { get; set; } = "False";

        /// <summary>
        /// Gets or sets the string which means the true value.
        /// </summary>
        [StiSerializable]
        [DefaultValue("True")]
        public virtual string TrueValue { get; set; } = "True";

        /// <summary>
        /// Gets or sets the string which shows the false value.
        /// </summary>
        [StiSerializable]
        [DefaultValue("False")]
        public virtual string FalseDisplay { get; set; } = "False";

        /// <summary>
        /// Gets or sets the string which shows the true value.
        /// </summary>
        [StiSerializable]
        [DefaultValue("True")]
        public virtual string TrueDisplay { get; set; } = "True";
        #endregion

        #region Methods
        public override string Format(object value)
        {
            if (value == null || value == DBNull.Value)
                return string.Empty;

            if (value is bool boolValue)
                return boolValue ? TrueDisplay : FalseDisplay;

            var str = value.ToString();
            if (IsValue(str, TrueValue))
                return TrueDisplay;

            if (IsValue(str, FalseValue))
                return FalseDisplay;

            return str;
        }

        /// <summary>
        /// TrueValue and FalseValue may list several values separated by '/'.
        /// </summary>
        private static bool IsValue(string str, string values)
        {
            if (values == null)
                return false;

            foreach (var item in values.Split('/'))
            {
                if (string.Equals(item.Trim(), str.Trim(), StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyString(nameof(FalseValue), FalseValue, "False");
            jObject.AddPropertyString(nameof(TrueValue), TrueValue, "True");
            jObject.AddPropertyString(nameof(FalseDisplay), FalseDisplay, "False");
            jObject.AddPropertyString(nameof(TrueDisplay), TrueDisplay, "True");

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(FalseValue):
                        this.FalseValue = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(TrueValue):
                        this.TrueValue = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(FalseDisplay):
                        this.FalseDisplay = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case nameof(TrueDisplay):
                        this.TrueDisplay = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                }
            }
        }
        #endregion
    }
}
