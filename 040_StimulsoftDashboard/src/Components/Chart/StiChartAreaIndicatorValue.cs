/*
 * Holds the value part of a chart-area indicator, which is a single color, and supports JSON
 * round-tripping, cloning and a default check. It works like the title settings without text. Only
 * the "Color" key is written and read, and the object is default while that color is transparent.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing.Design;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dictionary;
using System.ComponentModel;
using System.Drawing.Design;
using System;
using Color = System.Drawing.Color;

namespace Stimulsoft.Dashboard.Components.Chart
{
    [TypeConverter(typeof(StiUniversalConverter))]
    public class StiChartAreaIndicatorValue : IStiExpressionParentComponent, IStiJsonReportObject, IStiDefault, ICloneable
    {

        #region IStiJsonReportObject		
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {

            var jObject = new JObject();

            jObject.AddPropertyColor("Color", this.Color);

            return jObject;
        }
        public void LoadFromJsonObject(JObject jObject)
        {
            // Only the Color key is read. Other keys are ignored, and a missing one keeps the
            // current color, which is Transparent for a new instance.
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Color":
                        this.Color = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                }
            }
        }
        internal static StiChartAreaIndicatorValue CreateFromJsonObject(JObject jObject)
        {
            var chartAreaIndicatorValue = new StiChartAreaIndicatorValue();
            chartAreaIndicatorValue.LoadFromJsonObject(jObject);
            return chartAreaIndicatorValue;
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            // A shallow copy suffices because Color is a value type. ParentComponent stays shared
            // with the source.
            return this.MemberwiseClone() as StiChartAreaIndicatorValue;
        }
        #endregion

        #region Properties
        [StiSerializable]
        [Description("Gets or sets title color of indicator.")]
        [StiOrder((int)Order.Color)]
        [DefaultValue(typeof(Color), "Transparent")]
        [TypeConverter(typeof(StiStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public Color Color { get; set; } = Color.Transparent;

        /// <summary>
        /// Used by the component-model ShouldSerialize convention and by IsDefault. Color equality
        /// also checks named-color identity, so only the named Transparent counts as default.
        /// </summary>
        private bool ShouldSerializeColor()
        {
            return this.Color != Color.Transparent;
        }

        [StiNonSerialized]
        [Browsable(false)]
        public StiComponent ParentComponent { get; set; }
        #endregion

        #region IStiDefault
        [Browsable(false)]
        public virtual bool IsDefault =>
            !ShouldSerializeColor();
        #endregion

        #region Nested types
        public enum Order
        {
            Color = 1
        }
        #endregion

        public StiChartAreaIndicatorValue()
        {

        }

        /// <summary>
        /// Exposed to the designer under the name "Value". ParentComponent stays null until an
        /// owning indicator assigns this object through its Value setter.
        /// </summary>
        [StiUniversalConstructor(name: "Value")]
        public StiChartAreaIndicatorValue(Color color)
        {
            this.Color = color;
        }
    }
}
