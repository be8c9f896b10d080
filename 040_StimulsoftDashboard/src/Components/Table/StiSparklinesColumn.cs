/*
 * Defines a table column that shows a measure as a sparkline. On top of what the base measure
 * column holds, it stores the chart kind, which marker points to show, and an optional pair of
 * positive and negative colors. Every constructor passes its shared arguments to the base, applies
 * the sparkline settings and then clears Size, so the column carries no size of its own. JSON save
 * and load add six keys to the base object and drop the inherited Size key. IsDefault and
 * GetUniqueCode fold the same six settings into the base checks, so all three must be kept in step
 * when a setting is added.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Newtonsoft.Json;
using Stimulsoft.Base.Meters;
using Newtonsoft.Json.Linq;
using System.Drawing.Design;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Dashboard.Components.Table.Design;

namespace Stimulsoft.Dashboard.Components.Table
{
    [TypeConverter(typeof(StiSparklinesColumnConverter))]
    public class StiSparklinesColumn :
        StiMeasureColumn,
        IStiSparklinesColumn
    {
        #region Properties
        /// <summary>
        /// Chart kind; it starts as Area, which is also the default passed by SaveToJsonObject and
        /// the value IsDefault treats as unchanged.
        /// </summary>
        [DefaultValue(StiSparklinesType.Area)]
        [TypeConverter(typeof(StiEnumConverter))]
        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [Browsable(false)]
        public StiSparklinesType Type { get; set; } = StiSparklinesType.Area;

        /// <summary>
        /// Defaults to false; the constructor that takes color arguments is the only one that sets
        /// it, and the others leave it false.
        /// </summary>
        [DefaultValue(false)]
        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Browsable(false)]
        public bool AllowCustomColors { get; set; }

        /// <summary>
        /// Off by default; each constructor with arguments sets it explicitly from its
        /// showHighLowPoints parameter.
        /// </summary>
        [DefaultValue(false)]
        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Browsable(false)]
        public bool ShowHighLowPoints { get; set; }

        /// <summary>
        /// Starts as true, unlike the other flags, so IsDefault and SaveToJsonObject both treat
        /// true as the unchanged value.
        /// </summary>
        [DefaultValue(true)]
        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Browsable(false)]
        public bool ShowFirstLastPoints { get; set; } = true;

        /// <summary>
        /// The initializer value is the reference point for ShouldSerializePositiveColor and
        /// IsDefault. The same color string, with a leading hash sign, is passed as the default in
        /// SaveToJsonObject.
        /// </summary>
        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [TypeConverter(typeof(StiColorConverter))]
        [Browsable(false)]
        [DefaultValue(null)]
        public Color PositiveColor { get; set; } = StiColor.Get("537eb6");

        /// <summary>
        /// Returns true only when the color differs from the initializer value. IsDefault reuses
        /// this check, so changing the starting color means updating the initializer, this
        /// comparison and the JSON default together.
        /// </summary>
        private bool ShouldSerializePositiveColor()
        {
            return this.PositiveColor != StiColor.Get("537eb6");
        }

        /// <summary>
        /// Starting color compared against by ShouldSerializeNegativeColor and passed, with a hash
        /// sign, as the JSON default.
        /// </summary>
        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [TypeConverter(typeof(StiColorConverter))]
        [Browsable(false)]
        [DefaultValue(null)]
        public Color NegativeColor { get; set; } = StiColor.Get("ff0000");

        /// <summary>
        /// Same comparison as for PositiveColor, made against the negative color's initial value.
        /// </summary>
        private bool ShouldSerializeNegativeColor()
        {
            return this.NegativeColor != StiColor.Get("ff0000");
        }

        #region IStiSparklinesColumn
        /// <summary>
        /// Getter-only identifier, so every instance reports SparklinesColumn as its kind.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.SparklinesColumn;
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Builds on the base column's JSON and removes its Size entry, since Size is not persisted
        /// for this column. Each setting is then added with its initializer value as the default
        /// argument, matching what IsDefault treats as unchanged.
        /// </summary>
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.RemoveProperty("Size");

            jObject.AddPropertyEnum("Type", this.Type, StiSparklinesType.Area);
            jObject.AddPropertyBool("ShowHighLowPoints", this.ShowHighLowPoints, false);
            jObject.AddPropertyBool("ShowFirstLastPoints", this.ShowFirstLastPoints, true);
            jObject.AddPropertyBool("AllowCustomColors", this.AllowCustomColors, false);
            jObject.AddPropertyColor("PositiveColor", this.PositiveColor, "#537eb6");
            jObject.AddPropertyColor("NegativeColor", this.NegativeColor, "#ff0000");

            return jObject;
        }

        /// <summary>
        /// Lets the base read its own keys first, then walks every property and assigns the six
        /// sparkline keys it recognizes. Other keys are ignored here, and an absent key leaves its
        /// property at its current value, normally the initializer's.
        /// </summary>
        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "Type":
                        Type = property.DeserializeEnum<StiSparklinesType>();
                        break;

                    case "ShowHighLowPoints":
                        ShowHighLowPoints = property.DeserializeBool();
                        break;

                    case "ShowFirstLastPoints":
                        ShowFirstLastPoints = property.DeserializeBool();
                        break;

                    case "AllowCustomColors":
                        AllowCustomColors = property.DeserializeBool();
                        break;

                    case "PositiveColor":
                        PositiveColor = property.DeserializeColor();
                        break;

                    case "NegativeColor":
                        NegativeColor = property.DeserializeColor();
                        break;
                }
            }
        }
        #endregion

        #region Properties.Meter
        /// <summary>
        /// True only when the base column is default and all six sparkline settings equal their
        /// initial values. For example, switching Type away from Area or turning
        /// ShowFirstLastPoints off makes it false.
        /// </summary>
        [Browsable(false)]
        public override bool IsDefault =>
            base.IsDefault &&
            Type == StiSparklinesType.Area &&
            ShowHighLowPoints == false &&
            ShowFirstLastPoints == true &&
            AllowCustomColors == false &&
            !ShouldSerializePositiveColor() &&
            !ShouldSerializeNegativeColor();
        #endregion

        #region Methods.Check
        /// <summary>
        /// Overridden with an empty body and without calling the base, so no rule checks run for
        /// this column.
        /// </summary>
        public override void CheckRules()
        {
            //empty
        }
        #endregion

        #region Properties.Meter
        /// <summary>
        /// The accessors only forward to the base, so reading and writing behave as in the base
        /// column. What differs are the attributes, which hide the property and mark it
        /// non-serialized. Every constructor sets it to null.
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

        #region IStiDefault
        /// <summary>
        /// Combines the base code with the six settings in a fixed order, multiplying by 397 before
        /// each XOR; unchecked lets the multiplication wrap instead of throwing on overflow. For
        /// example, from a base code of 2 the first step gives 2 * 397 = 794, XORed with Type's
        /// hash. A setting added to the class needs a step here too, or two columns differing only
        /// in it would get the same code.
        /// </summary>
        public override int GetUniqueCode()
        {
            unchecked
            {
                int hashCode = base.GetUniqueCode();

                hashCode = (hashCode * 397) ^ this.Type.GetHashCode();
                hashCode = (hashCode * 397) ^ this.ShowHighLowPoints.GetHashCode();
                hashCode = (hashCode * 397) ^ this.ShowFirstLastPoints.GetHashCode();
                hashCode = (hashCode * 397) ^ this.AllowCustomColors.GetHashCode();
                hashCode = (hashCode * 397) ^ this.PositiveColor.GetHashCode();
                hashCode = (hashCode * 397) ^ this.NegativeColor.GetHashCode();

                return hashCode;
            }
        }
        #endregion

        /// <summary>
        /// Display name read from the localization table under the Dashboard category; JsonIgnore
        /// keeps it out of Newtonsoft serialization.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("Dashboard", "Sparklines");

        #region ctor
        /// <summary>
        /// Parameterless form used when loading; clears Size and leaves every other property at its initializer.
        /// </summary>
        public StiSparklinesColumn()
        {
            this.Size = null;
        }

        /// <summary>
        /// Sets the three sparkline options from the arguments, while AllowCustomColors and both
        /// colors keep their initial values. Size is cleared last, after the base constructor has
        /// run, so whatever the base assigned is dropped.
        /// </summary>
        public StiSparklinesColumn(
            string expression, 
            string label,
            StiHorAlignment horAlignment,
            StiFormatService textFormat,
            StiSparklinesType type,
            bool showHighLowPoints,
            bool showFirstLastPoints
            ) :
            base(expression, label, horAlignment, textFormat)
        {
            this.Type = type;
            this.ShowHighLowPoints = showHighLowPoints;
            this.ShowFirstLastPoints = showFirstLastPoints;

            this.Size = null;
        }

        /// <summary>
        /// Same as the shorter form, adding visibility settings that are passed through to the
        /// base.
        /// </summary>
        public StiSparklinesColumn(
            string expression,
            string label,
            StiHorAlignment horAlignment,
            StiFormatService textFormat,
            StiSparklinesType type,
            bool showHighLowPoints,
            bool showFirstLastPoints,

            StiTableColumnVisibility visibility,
            string visibilityExpression
            ) :
            base(expression, label, horAlignment, textFormat, visibility, visibilityExpression)
        {
            this.Type = type;
            this.ShowHighLowPoints = showHighLowPoints;
            this.ShowFirstLastPoints = showFirstLastPoints;

            this.Size = null;
        }

        /// <summary>
        /// Also passes the total-summary settings and the summary and header alignments to the
        /// base.
        /// </summary>
        public StiSparklinesColumn(
            string expression,
            string label,
            StiHorAlignment horAlignment,
            StiFormatService textFormat,
            StiSparklinesType type,
            bool showHighLowPoints,
            bool showFirstLastPoints,

            StiTableColumnVisibility visibility,
            string visibilityExpression,

            bool showTotalSummary,
            StiSummaryColumnType summaryType,
            StiHorAlignment summaryAlignment,
            StiHorAlignment headerAlignment
            ) :
            base(expression, label, horAlignment, textFormat, visibility, visibilityExpression, showTotalSummary, summaryType,
                summaryAlignment, headerAlignment)
        {
            this.Type = type;
            this.ShowHighLowPoints = showHighLowPoints;
            this.ShowFirstLastPoints = showFirstLastPoints;

            this.Size = null;
        }

        /// <summary>
        /// Adds a fore color argument for the base column.
        /// </summary>
        public StiSparklinesColumn(
            string expression, 
            string label, 
            StiHorAlignment horAlignment, 
            StiFormatService textFormat,
            StiSparklinesType type,
            bool showHighLowPoints, 
            bool showFirstLastPoints,
            StiTableColumnVisibility visibility,
            string visibilityExpression,
            Color foreColor,

            bool showTotalSummary,
            StiSummaryColumnType summaryType,
            StiHorAlignment summaryAlignment,
            StiHorAlignment headerAlignment
            ) :
            base(expression, label, horAlignment, textFormat, visibility, visibilityExpression, foreColor, 
                showTotalSummary, summaryType, summaryAlignment, headerAlignment)
        {
            this.Type = type;
            this.ShowHighLowPoints = showHighLowPoints;
            this.ShowFirstLastPoints = showFirstLastPoints;

            this.Size = null;
        }

        /// <summary>
        /// Adds an explicit key as the first base argument.
        /// </summary>
        public StiSparklinesColumn(
            string key,
            string expression,
            string label,
            StiHorAlignment horAlignment,
            StiFormatService textFormat,
            StiSparklinesType type,
            bool showHighLowPoints,
            bool showFirstLastPoints,
            StiTableColumnVisibility visibility,
            string visibilityExpression,
            Color foreColor,

            bool showTotalSummary,
            StiSummaryColumnType summaryType,
            StiHorAlignment summaryAlignment,
            StiHorAlignment headerAlignment
        ) :
            base(key, expression, label, horAlignment, textFormat, visibility, visibilityExpression, foreColor,
                showTotalSummary, summaryType, summaryAlignment, headerAlignment)
        {
            this.Type = type;
            this.ShowHighLowPoints = showHighLowPoints;
            this.ShowFirstLastPoints = showFirstLastPoints;

            this.Size = null;
        }

        /// <summary>
        /// The only constructor that sets AllowCustomColors and both colors. The colors are stored
        /// as given, so passing a value equal to the initial color still counts as default for
        /// IsDefault.
        /// </summary>
        public StiSparklinesColumn(
            string key,
            string expression,
            string label,
            StiHorAlignment horAlignment,
            StiFormatService textFormat,
            StiSparklinesType type,
            bool showHighLowPoints,
            bool showFirstLastPoints,
            StiTableColumnVisibility visibility,
            string visibilityExpression,
            Color foreColor,

            bool showTotalSummary,
            StiSummaryColumnType summaryType,
            StiHorAlignment summaryAlignment,
            StiHorAlignment headerAlignment,
            bool allowCustomColors,
            Color positiveColor,
            Color negativeColor
        ) :
            base(key, expression, label, horAlignment, textFormat, visibility, visibilityExpression, foreColor,
                showTotalSummary, summaryType, summaryAlignment, headerAlignment)
        {
            this.Type = type;
            this.ShowHighLowPoints = showHighLowPoints;
            this.ShowFirstLastPoints = showFirstLastPoints;
            this.AllowCustomColors = allowCustomColors;
            this.PositiveColor = positiveColor;
            this.NegativeColor = negativeColor;

            this.Size = null;
        }
        #endregion
    }
}
