/*
 * Describes the title drawn for a chart legend: its text, font and color, with JSON save and load,
 * cloning and a default check. StiChartLegend owns one instance, calls its SaveToJsonObject,
 * LoadFromJsonObject and Clone directly, and sets ParentComponent on it through its own Title
 * setter. The defaults Arial 12 bold, Transparent and empty text are repeated in the initializers,
 * the ShouldSerialize methods, IsDefault and the save helpers, so a changed default has to be
 * changed in each of them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using StiFont = System.Drawing.Font;

namespace Stimulsoft.Dashboard.Components.Chart
{
    /// <summary>
    /// The class declares only IStiExpressionParentComponent. Its JSON and clone methods are public
    /// members reached through the class type itself.
    /// </summary>
    [TypeConverter(typeof(Base.StiUniversalConverter))]
    public class StiChartLegendTitle : IStiExpressionParentComponent
    {
        #region IStiJsonReportObject
        /// <summary>
        /// Returns a JSON object that represents the current object.
        /// </summary>
        public virtual Newtonsoft.Json.Linq.JObject SaveToJsonObject(Base.StiJsonSaveMode mode)
        {
            var jObject = new Newtonsoft.Json.Linq.JObject();
            // Font goes through a helper named for the Arial 12 bold default that
            // ShouldSerializeFont also checks. Text uses a helper meant for strings that may be
            // null or empty.
            jObject.AddPropertyFontArial12Bold(nameof(Font), this.Font);
            jObject.AddPropertyStringNullOrEmpty(nameof(Text), this.Text);
            jObject.AddPropertyColor(nameof(Color), this.Color, Color.Transparent);

            return jObject;
        }

        /// <summary>
        /// Loads object from JSON object.
        /// </summary>
        public virtual void LoadFromJsonObject(Newtonsoft.Json.Linq.JObject jObject)
        {
            foreach (var jProperty in jObject.Properties())
            {
                switch (jProperty.Name)
                {
                    case nameof(Font):
                        this.Font = Base.StiJsonReportObjectHelper.DeserializeFont(jProperty, this.Font);
                        break;

                    case nameof(Text):
                        this.Text = Base.StiJsonReportObjectHelper.DeserializeString(jProperty);
                        break;

                    case nameof(Color):
                        this.Color = Base.StiJsonReportObjectHelper.DeserializeColor(jProperty);
                        break;
                }
            }
        }
        #endregion

        #region ICloneable
        public object Clone()
        {
            // Only Font needs an explicit copy. Color is a struct and Text is an immutable string,
            // so the copy and the original can hold the same string without one changing the
            // other.
            StiChartLegendTitle axisTitle = this.MemberwiseClone() as StiChartLegendTitle;
            axisTitle.Font = this.Font.Clone() as StiFont;
            return axisTitle;
        }
        #endregion

        #region Methods
        private bool ShouldSerializeColor()
        {
            return this.Color != Color.Transparent;
        }

        private bool ShouldSerializeFont()
        {
            // Returns false only for a non-null Arial font of 12 points whose style is exactly
            // Bold. Arial 12 Bold Italic, for example, differs in Style and is serialized.
            return !(this.Font != null && this.Font.Name == "Arial" && this.Font.SizeInPoints == 12 && this.Font.Style == FontStyle.Bold);
        }
        #endregion

        #region Properties
        [Browsable(false)]
        public virtual bool IsDefault
        {
            get
            {
                // Text must be non-null and empty; a null Text makes this false. Font is checked
                // for null before the ShouldSerializeFont test.
                return
                    this.Font != null &&
                    !this.ShouldSerializeFont() &&
                    !this.ShouldSerializeColor() &&
                    this.Text != null && this.Text.Length == 0;
            }
        }

        /// <summary>
        /// Set by StiChartLegend when it receives this title; it is not serialized.
        /// </summary>
        [StiNonSerialized]
        [Browsable(false)]
        public Report.Components.StiComponent ParentComponent { get; set; }

        /// <summary>
        /// Gets or sets color which will be used for title drawing.
        /// </summary>
        [StiSerializable]
        [DefaultValue(typeof(Color), "Transparent")]
        [TypeConverter(typeof(Base.Drawing.Design.StiStyleColorConverter))]
        [StiCategory("Appearance")]
        [Editor("Stimulsoft.Base.Drawing.Design.StiStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets color which will be used for title drawing.")]
        [StiOrder(1)]
        public Color Color { get; set; } = Color.Transparent;

        /// <summary>
        /// Gets or set font which will be used for axis title drawing.
        /// </summary>
        [StiSerializable]
        [StiCategory("Appearance")]
        [Description("Gets or set font which will be used for axis title drawing.")]
        [StiOrder(2)]
        [TypeConverter(typeof(Base.Drawing.Design.StiExpressionFontConverter))]
        [Editor("Stimulsoft.Report.Design.Components.StiFontEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public StiFont Font { get; set; } = new StiFont("Arial", 12, FontStyle.Bold);

        /// <summary>
        /// Gets or sets title text.
        /// </summary>
        [DefaultValue("")]
        [StiSerializable]
        [StiCategory("Common")]
        [Description("Gets or sets title text.")]
        [StiOrder(3)]
        [Editor("Stimulsoft.Report.Components.Design.StiTextExpressionEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public string Text { get; set; } = "";
        #endregion

        #region StiChartLegendTitle
        public StiChartLegendTitle()
        {
        }

        /// <summary>
        /// Passes the values straight to the properties without checks, so a null font or null text
        /// is stored as given.
        /// </summary>
        [StiUniversalConstructor("Title")]
        public StiChartLegendTitle(StiFont font, string text, Color color)
        {
            this.Font = font;
            this.Text = text;
            this.Color = color;
        }
        #endregion
    }
}
