/*
 * Describes a table column that draws data bars for a measure. It extends the measure column with
 * bar colors, a width, horizontal alignment and minimum and maximum expressions. SaveToJsonObject
 * and LoadFromJsonObject first let the base class handle its own properties and then write or read
 * the data-bar ones. IsDefault and GetUniqueCode fold the same settings into a default check and a
 * combined code. The inherited Size is hidden from the property grid and from serialization, and
 * every constructor sets it to null after the base constructor has run.
 */
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using System.Drawing.Design;

#region Usings for serialization.
using Newtonsoft.Json.Converters;

using Newtonsoft.Json;
#endregion

namespace Stimulsoft.Dashboard.Components.Table
{
#region StiDataBarsColumn

    [TypeConverter(typeof(Design.StiDataBarsColumnConverter))]
    public class StiDataBarsColumn : StiMeasureColumn, IStiDataBarsColumn
    {
        #region IStiJsonReportObject.Override
        /// <summary>
        /// Builds on the JSON the base column writes, then drops its Size entry, because this
        /// column keeps Size null and marks it non-serialized. The third argument of each helper
        /// call is the setting's initial value (Center, 0, Transparent), matching the initializers
        /// and the constructor, so keep the two in step if either changes.
        /// </summary>
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            
            // This comes after the base call, because the base call is what puts any Size entry
            // into the object.
            jObject.RemoveProperty("Size");
            jObject.AddPropertyEnum("HorAlignment", HorAlignment, StiHorAlignment.Center);
            jObject.AddPropertyInt("Width", Width, 0);
            // Minimum and Maximum are expression strings and are written without a default
            // argument.
            jObject.AddPropertyString("Minimum", Minimum);
            jObject.AddPropertyString("Maximum", Maximum);
            jObject.AddPropertyColor("PositiveColor", PositiveColor, Color.Transparent);
            jObject.AddPropertyColor("NegativeColor", NegativeColor, Color.Transparent);
            jObject.AddPropertyColor("OverlappedColor", OverlappedColor, Color.Transparent);
            jObject.AddPropertyColor("FillColor", FillColor, Color.Transparent);


            return jObject;
        }

        /// <summary>
        /// Lets the base class read its own properties first, then walks every property again and
        /// picks out only the data-bar names; unknown names fall through the switch. Names absent
        /// from the JSON keep their initial values, so a column made by the parameterless
        /// constructor and loaded from JSON without them ends up with Center alignment, width 0,
        /// Transparent colors and empty expressions.
        /// </summary>
        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    // If the base reader also handles a HorAlignment entry, this assignment runs
                    // later and is the one that stays.
                    case "HorAlignment":
                        this.HorAlignment = property.DeserializeEnum<StiHorAlignment>();
                        break;

                    case "Minimum":
                        this.Minimum = property.DeserializeString();
                        break;

                    case "Maximum":
                        this.Maximum = property.DeserializeString();
                        break;

                    case "Width":
                        this.Width = property.DeserializeInt();
                        break;
                        
                    case "PositiveColor":
                        this.PositiveColor = property.DeserializeColor();
                        break;

                    case "NegativeColor":
                        this.NegativeColor = property.DeserializeColor();
                        break;

                    case "OverlappedColor":
                        this.OverlappedColor = property.DeserializeColor();
                        break;
                    
                    case "FillColor":
                        this.FillColor = property.DeserializeColor();
                        break;
                }
            }
        }
        #endregion

        #region IStiExportColumn.Override
        /// <summary>
        /// Re-declares the inherited alignment only to attach a Center default and designer
        /// attributes; both accessors forward to the base, so storage and base behavior are
        /// unchanged.
        /// </summary>
        [DefaultValue(StiHorAlignment.Center)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiSerializable(StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToCode | StiSerializeTypes.SerializeToDesigner)]
        public override StiHorAlignment HorAlignment
        {
            get
            {
                return base.HorAlignment;
            }
            set
            {
                base.HorAlignment = value;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Zero is the initial value, and IsDefault and the JSON writer treat it as the default.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        [StiCategory("Behavior")]
        [Description("Gets or sets a width of this column.")]
        public int Width { get; set; }
        
        /// <summary>
        /// Methods named ShouldSerialize plus a property name follow the System.ComponentModel
        /// pattern that property descriptors find by reflection. Transparent stands for an unset
        /// color, so only a chosen color is reported as worth saving, and IsDefault reuses these
        /// checks.
        /// </summary>
        private bool ShouldSerializePositiveColor()
        {
            return this.PositiveColor != Color.Transparent;
        }

        private bool ShouldSerializeNegativeColor()
        {
            return this.NegativeColor != Color.Transparent;
        }

        private bool ShouldSerializeOverlappedColor()
        {
            return this.OverlappedColor != Color.Transparent;
        }

        private bool ShouldSerializeFillColor()
        {
            return this.FillColor != Color.Transparent;
        }

        /// <summary>
        /// True only when the base column is default and every data-bar setting still has its
        /// initial value. A null or empty Minimum or Maximum both count as default, so a column
        /// built with null expressions is still default.
        /// </summary>
        [Browsable(false)]
        public override bool IsDefault
        {
            get
            {
                return
                    base.IsDefault &&
                    this.Width == 0 &&
                    this.HorAlignment == StiHorAlignment.Center &&
                    !ShouldSerializePositiveColor() &&
                    !ShouldSerializeNegativeColor() &&
                    !ShouldSerializeOverlappedColor() &&
                    !ShouldSerializeFillColor() &&
                    string.IsNullOrEmpty(this.Minimum) &&
                    string.IsNullOrEmpty(this.Maximum);
            }
        }
        #endregion

        #region IStiCheckedObject
        /// <summary>
        /// Overridden with an empty body, so no rule checks run for this column, including any the
        /// base class would perform.
        /// </summary>
        public override void CheckRules()
        {
        }
        #endregion

        #region StiTableColumn.Override
        /// <summary>
        /// Hidden from the property grid and excluded from serialization; the constructors set it
        /// to null and the JSON writer removes it.
        /// </summary>
        [Browsable(false)]
        [StiNonSerialized]
        public override StiTableColumnSize Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
            }
        }
        #endregion

        #region IStiHashCode
        /// <summary>
        /// Combines the base code with each data-bar setting by multiplying by 397 and then
        /// XOR-ing, which wraps on int overflow in C#'s default unchecked context. Example: base
        /// code 2 and Width 5 give (2 * 397) ^ 5 = 794 ^ 5 = 799. Null expression strings
        /// contribute 0 instead of calling GetHashCode on null.
        /// </summary>
        public override int GetUniqueCode()
        {
            int hashCode = base.GetUniqueCode();

            hashCode = (hashCode * 397) ^ Width.GetHashCode();
            // The enum is cast to its integer value rather than hashed.
            hashCode = (hashCode * 397) ^ (int)HorAlignment;
            hashCode = (hashCode * 397) ^ PositiveColor.GetHashCode();
            hashCode = (hashCode * 397) ^ NegativeColor.GetHashCode();
            hashCode = (hashCode * 397) ^ OverlappedColor.GetHashCode();
            hashCode = (hashCode * 397) ^ FillColor.GetHashCode();
            hashCode = (hashCode * 397) ^ (Minimum != null ? Minimum.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (Maximum != null ? Maximum.GetHashCode() : 0);

            return hashCode;
        }
        #endregion

        #region StiComponent.Localization
        /// <summary>
        /// Looks up the display name in the Dashboard localization category under the DataBars key;
        /// JsonIgnore keeps it out of Json.NET output.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName
        {
            get
            {
                return Loc.Get("Dashboard", "DataBars");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Bar colors start as Transparent, which the ShouldSerialize methods, IsDefault and the
        /// JSON writer all treat as not set.
        /// </summary>
        [StiSerializable]
        [TypeConverter(typeof(StiStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("Appearance")]
        [Description("Gets or sets a color for drawing data bar of positive values.")]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color PositiveColor { get; set; } = Color.Transparent;
        
        [StiSerializable]
        [TypeConverter(typeof(StiStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("Appearance")]
        [Description("Gets or sets a color for drawing data bar of negative values.")]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color NegativeColor { get; set; } = Color.Transparent;

        [StiSerializable]
        [TypeConverter(typeof(StiStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("Appearance")]
        [Description("Gets or sets a color for drawing data bar of overlapped values.")]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color OverlappedColor { get; set; } = Color.Transparent;

        [StiSerializable]
        [TypeConverter(typeof(StiStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("Appearance")]
        [Description("Gets or sets a color for drawing data bar of overlapped values.")]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color FillColor { get; set; } = Color.Transparent;

        /// <summary>
        /// Minimum and Maximum hold expression text for the bar range, edited with the text
        /// expression editor; an empty string is the initial value.
        /// </summary>
        [DefaultValue("")]
        [StiCategory("Main")]
        [StiSerializable(StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToCode | StiSerializeTypes.SerializeToDesigner)]
        [Description("Gets or sets an expression for the possible minimum value of the databar.")]
        [Editor("Stimulsoft.Report.Components.Design.StiTextExpressionEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public virtual string Minimum { get; set; } = "";

        [DefaultValue("")]
        [StiCategory("Main")]
        [StiSerializable(StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToCode | StiSerializeTypes.SerializeToDesigner)]
        [Description("Gets or sets an expression for the possible maximum value of the databar column.")]
        [Editor("Stimulsoft.Report.Components.Design.StiTextExpressionEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public virtual string Maximum { get; set; } = "";
        #endregion

        /// <summary>
        /// Fixed identifier for this meter kind; it is get-only with an initializer, so it cannot
        /// change after construction.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.DataBarsColumn;

        /// <summary>
        /// Sets Center explicitly and clears Size; the other overloads take the alignment as an
        /// argument and only clear Size.
        /// </summary>
        public StiDataBarsColumn()
            : base()
        {
            this.HorAlignment = StiHorAlignment.Center;
            this.Size = null;
        }

        /// <summary>
        /// Each of these overloads hands its arguments to the matching measure-column constructor
        /// and then sets Size to null, so Size ends up null whichever overload builds the column.
        /// </summary>
        public StiDataBarsColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat)
            : base(expression, label, horAlignment, textFormat)
        {
            this.Size = null;
        }

        public StiDataBarsColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, StiTableColumnVisibility visibility, string visibilityExpression)
            : base(expression, label, horAlignment, textFormat, visibility, visibilityExpression)
        {
            this.Size = null;
        }

        public StiDataBarsColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, StiTableColumnVisibility visibility, string visibilityExpression, bool showTotalSummary, StiSummaryColumnType summaryType, StiHorAlignment summaryAlignment, StiHorAlignment headerAlignment)
            : base(expression, label, horAlignment, textFormat, visibility, visibilityExpression, showTotalSummary, summaryType, summaryAlignment, headerAlignment)
        {
            this.Size = null;
        }

        public StiDataBarsColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, StiTableColumnVisibility visibility, string visibilityExpression, Color foreColor, bool showTotalSummary, StiSummaryColumnType summaryType, StiHorAlignment summaryAlignment, StiHorAlignment headerAlignment)
            : base(expression, label, horAlignment, textFormat, visibility, visibilityExpression, foreColor, showTotalSummary, summaryType, summaryAlignment, headerAlignment)
        {
            this.Size = null;
        }

        /// <summary>
        /// The only overload that takes the data-bar settings; it passes the key to the base and
        /// assigns the settings afterwards. A null minimum or maximum is stored as given.
        /// </summary>
        public StiDataBarsColumn(string key, string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, StiTableColumnVisibility visibility, string visibilityExpression, Color foreColor, Color positiveColor, Color negativeColor, Color overlappedColor, Color fillColor, bool showTotalSummary, StiSummaryColumnType summaryType, StiHorAlignment summaryAlignment, StiHorAlignment headerAlignment, int width, string minimum, string maximum) :
            base(key, expression, label, horAlignment, textFormat, visibility, visibilityExpression, foreColor, showTotalSummary, summaryType, summaryAlignment, headerAlignment)
        {
            this.PositiveColor = positiveColor;
            this.NegativeColor = negativeColor;
            this.OverlappedColor = overlappedColor;
            this.FillColor = fillColor;
            this.Width = width;
            this.Minimum = minimum;
            this.Maximum = maximum;
            // Size is cleared last, after anything the base constructor assigned.
            this.Size = null;
        }
    }
    #endregion
}
