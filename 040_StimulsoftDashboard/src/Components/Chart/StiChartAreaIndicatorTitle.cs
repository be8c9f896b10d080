/*
 * Holds the title part of a chart-area indicator, a text expression and a color, and supports JSON
 * round-tripping, cloning and a default check. Saving writes both values under "Text" and "Color",
 * and loading reads them back by key. IsDefault treats empty text with a transparent color as the
 * untouched state.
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
using System.Drawing;
using System.Drawing.Design;
using System;

namespace Stimulsoft.Dashboard.Components.Chart
{
    [TypeConverter(typeof(StiUniversalConverter))]
    public class StiChartAreaIndicatorTitle : IStiExpressionParentComponent, IStiJsonReportObject, IStiDefault, ICloneable
    {

        #region IStiJsonReportObject		
        public JObject SaveToJsonObject(StiJsonSaveMode mode)
        {

            var jObject = new JObject();

            jObject.AddPropertyString("Text", this.Text);
            jObject.AddPropertyColor("Color", this.Color);

            return jObject;
        }
        public void LoadFromJsonObject(JObject jObject)
        {
            // Keys other than Text and Color are ignored. A missing key leaves the current value,
            // so CreateFromJsonObject yields empty text and a transparent color for it.
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Text":
                        this.Text = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Color":
                        this.Color = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                }
            }
        }
        internal static StiChartAreaIndicatorTitle CreateFromJsonObject(JObject jObject)
        {
            var chartAreaIndicatorTitle = new StiChartAreaIndicatorTitle();
            chartAreaIndicatorTitle.LoadFromJsonObject(jObject);
            return chartAreaIndicatorTitle;
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            // A shallow copy is enough here because Text is an immutable string and Color is a
            // value type. Only the ParentComponent reference ends up shared with the source.
            return this.MemberwiseClone() as StiChartAreaIndicatorTitle;
        }
        #endregion

        #region Properties
        [StiSerializable]
        [Description("Gets or sets text of the title indicator")]
        [StiOrder((int)Order.Text)]
        [DefaultValue("")]
        [Editor("Stimulsoft.Report.Components.Design.StiTextExpressionEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public string Text { get; set; } = "";

        [StiSerializable]
        [Description("Gets or sets color of the title indicator.")]
        [StiOrder((int)Order.Color)]
        [DefaultValue(typeof(Color), "Transparent")]
        [TypeConverter(typeof(StiStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]       
        public Color Color { get; set; } = Color.Transparent;

        /// <summary>
        /// Found by name through the component-model ShouldSerialize convention and reused by
        /// IsDefault. System.Drawing.Color equality also compares named-color identity, so an
        /// ARGB-equal color that is not the named Transparent still counts as changed.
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
        /// <summary>
        /// Requires a non-null, zero-length Text. A null Text makes the title non-default even with
        /// a transparent color, and Text "Sales" with a transparent color is non-default as well.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsDefault =>
            !ShouldSerializeColor() &&
            this.Text != null && this.Text.Length == 0;
        #endregion

        #region Nested types
        /// <summary>
        /// These numbers feed the StiOrder attributes, listing Text before Color in the designer.
        /// </summary>
        public enum Order
        {
            Text = 1,
            Color = 2
        }
        #endregion

        public StiChartAreaIndicatorTitle()
        {

        }

        [StiUniversalConstructor(name: "Title")]
        public StiChartAreaIndicatorTitle(string text, Color color)
        {
            this.Text = text;
            this.Color = color;
        }
    }
}
