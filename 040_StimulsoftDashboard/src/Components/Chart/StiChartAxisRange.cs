/*
 * Holds an axis range as an Auto flag plus Minimum and Maximum numbers, and moves it to and from
 * JSON. SaveToJsonObject writes the three values under keys taken from nameof, and
 * LoadFromJsonObject reads the same keys back, so the two must stay in step, and renaming a
 * property changes its JSON key. IsDefault reports whether the object still matches its initial
 * state: Auto true and both limits zero.
 */
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using System;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Components.Chart
{
    [TypeConverter(typeof(StiUniversalConverter))]
    public class StiChartAxisRange : IStiJsonReportObject, ICloneable
    {
        #region IStiJson
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = new JObject();

            // The third argument is the default for each key; 0, 0 and true match the field
            // initializers and the values IsDefault tests, so all three places must change
            // together.
            jObject.AddPropertyDouble(nameof(Minimum), Minimum, 0d);
            jObject.AddPropertyDouble(nameof(Maximum), Maximum, 0d);
            jObject.AddPropertyBool(nameof(Auto), Auto, true);

            return jObject;
        }

        public void LoadFromJsonObject(JObject jObject)
        {
            // Only keys present in the object are applied, and unknown names fall through the
            // switch. Missing keys leave the current values untouched, so on a new instance Auto
            // stays true and both limits stay 0.
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Minimum):
                        this.Minimum = StiJsonReportObjectHelper.DeserializeDouble(property);
                        break;
                    
                    case nameof(Maximum):
                        this.Maximum = StiJsonReportObjectHelper.DeserializeDouble(property);
                        break;

                    case nameof(Auto):
                        this.Auto = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;
                }
            }
        }
        #endregion
        #region ICloneable
        public object Clone()
        {
            // A shallow copy is enough because every field is a bool or a double, so the clone
            // shares no mutable state with the source.
            return this.MemberwiseClone();
        }
        #endregion

        private bool auto = true;
        /// <summary>
        /// Gets or sets value which indicates that minimum and maximum values will be calculated automatically.
		/// </summary>
        [DefaultValue(true)]
        [StiSerializable]
		[TypeConverter(typeof(StiBoolConverter))]
		[Description("Gets or sets value which indicates that minimum and maximum values will be calculated automatically.")]		
		[Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
		[StiCategory("Common")]
        [StiOrder(90)]
        public bool Auto
        {
            get
            {
                return this.auto;
            }
            set
            {
                this.auto = value;
            }
        }

        private double minimum;
        /// <summary>
        /// Gets or sets minimum value of axis range.
        /// </summary>
        [DefaultValue(0.0)]
        [StiSerializable]
		[Description("Gets or sets minimum value of axis range.")]		
		[StiCategory("Common")]
        [StiOrder(100)]
        public double Minimum
        {
            get
            {
                return minimum;
            }
            set
            {
                minimum = value;
            }
        }

        private double maximum;
        /// <summary>
        /// Gets or sets maximum value of axis range.
        /// </summary>
        [DefaultValue(0.0)]
        [StiSerializable]
		[Description("Gets or sets maximum value of axis range.")]		
		[StiCategory("Common")]
        [StiOrder(110)]
        public double Maximum
        {
            get
            {
                return maximum;
            }
            set
            {
                maximum = value;
            }
        }

        [Browsable(false)]
        public bool IsDefault
        {
            get
            {
                // Compares exactly against the initial values. For example, Auto true with Minimum
                // 0 and Maximum 10 is not default, and neither is Auto false with both limits 0.
                return
                    (Minimum == 0) && (Maximum == 0) &&
                    (Auto == true);
            }            
        }

        public StiChartAxisRange()
        {
        }

        [StiUniversalConstructor("Range")]
        public StiChartAxisRange(bool auto, double minimum, double maximum)
        {
            this.Auto = auto;
            this.Minimum = minimum;
            this.Maximum = maximum;
        }
    }
}
