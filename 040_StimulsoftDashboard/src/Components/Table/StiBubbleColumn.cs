/*
 * Defines a measure table column of the bubble kind that adds a custom-colour flag and
 * positive/negative colours on top of StiMeasureColumn and carries no column size. The flag and
 * colours are written by SaveToJsonObject, read back by LoadFromJsonObject, mixed into
 * GetUniqueCode, and compared with their initial values by IsDefault through the private
 * ShouldSerialize helpers. Both constructors clear Size after the base constructor has run, and
 * the Size override is hidden and non-serialized, so a size does not survive construction or
 * saving.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Dashboard.Components.Table.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace Stimulsoft.Dashboard.Components.Table
{
    [TypeConverter(typeof(StiBubbleColumnConverter))]
    public class StiBubbleColumn : 
        StiMeasureColumn, 
        IStiBubbleColumn
    {
        #region Methods

        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // The base writes the shared measure-column properties first and this method then
            // edits that object, so the removal below has to come after the base call.
            var jObject = base.SaveToJsonObject(mode);

            // Bubble columns keep no size, so any Size entry the base wrote is dropped from the
            // output.
            jObject.RemoveProperty("Size");
            // Each writer is given the same default the property itself uses: Right for alignment,
            // false for the flag, and the hex forms of the colour initializers (83,126,182 is
            // #537eb6; 255,0,0 is #ff0000).
            jObject.AddPropertyEnum("HorAlignment", HorAlignment, StiHorAlignment.Right);
            jObject.AddPropertyBool("AllowCustomColors", AllowCustomColors);
            jObject.AddPropertyColor("PositiveColor", PositiveColor, "#537eb6");
            jObject.AddPropertyColor("NegativeColor", NegativeColor, "#ff0000");

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            // Base properties load first; the loop then reacts only to this class's four keys and
            // ignores every other name. A key absent from the JSON leaves the current value as it
            // is, so a fresh instance keeps its initializer values.
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "HorAlignment":
                        HorAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiHorAlignment>(property);
                        break;

                    case "AllowCustomColors":
                        AllowCustomColors = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "PositiveColor":
                        PositiveColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "NegativeColor":
                        NegativeColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;
                }
            }
        }

        /// <summary>
        /// Re-declared only to attach Right as the designer default plus the serialization
        /// attributes; the value itself is still stored by the base class.
        /// </summary>
        [StiCategory("Appearance")]
        [DefaultValue(StiHorAlignment.Right)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        public override StiHorAlignment HorAlignment
        {
            get => base.HorAlignment;
            set => base.HorAlignment = value;
        }

        public override int GetUniqueCode()
        {
            // Mixes the colour settings into the base code with multiply-by-397 then XOR, in a
            // fixed order; swapping PositiveColor and NegativeColor therefore gives a different
            // code. HorAlignment is not mixed in here.
            var hash = base.GetUniqueCode();

            hash = (hash * 397) ^ AllowCustomColors.GetHashCode();
            hash = (hash * 397) ^ PositiveColor.GetHashCode();
            hash = (hash * 397) ^ NegativeColor.GetHashCode();

            return hash;
        }

        /// <summary>
        /// True only when the base is default, alignment is Right, the flag is off and both colours
        /// equal their initial values; setting PositiveColor to 255,0,0, for example, makes it
        /// false.
        /// </summary>
        [Browsable(false)]
        public override bool IsDefault =>
            base.IsDefault
            && HorAlignment == StiHorAlignment.Right
            && !AllowCustomColors
            && !ShouldSerializePositiveColor() 
            && !ShouldSerializeNegativeColor();

        public override void CheckRules()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Hidden and kept out of serialization; constructors set it to null and saving strips the
        /// key.
        /// </summary>
        [Browsable(false)]
        [StiNonSerialized]
        public override StiTableColumnSize Size 
        {
            get => base.Size; 
            set => base.Size = value; 
        }

        [DefaultValue(false)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [Browsable(false)]
        public bool AllowCustomColors { get; set; }

        /// <summary>
        /// System.ComponentModel finds ShouldSerialize methods by name even when private, and
        /// IsDefault calls them too, so these comparison values must stay equal to the property
        /// initializers.
        /// </summary>
        private bool ShouldSerializePositiveColor()
        {
            return PositiveColor != Color.FromArgb(83, 126, 182);
        }

        private bool ShouldSerializeNegativeColor()
        {
            return NegativeColor != StiColor.Get("ff0000");
        }

        /// <summary>
        /// Only hidden from the property grid; reads and writes still go to the base.
        /// </summary>
        [Browsable(false)]
        public override Color ForeColor { get => base.ForeColor; set => base.ForeColor = value; }

        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [TypeConverter(typeof(StiColorConverter))]
        [Browsable(false)]
        [DefaultValue(typeof(Color), "83,126,182")]
        public Color PositiveColor { get; set; } = Color.FromArgb(83, 126, 182);

        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [TypeConverter(typeof(StiColorConverter))]
        [Browsable(false)]
        [DefaultValue(typeof(Color), "255,0,0")]
        public Color NegativeColor { get; set; } = StiColor.Get("ff0000");

        /// <summary>
        /// A get-only auto-property, so the meter identity is fixed for every instance.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.BubbleColumn;

        /// <summary>
        /// Looked up from the localization table on each read and skipped by Newtonsoft.Json.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("Chart", "Bubble");

        #endregion

        #region Ctor

        public StiBubbleColumn()
            : base()
        {
            // Matches the DefaultValue declared on HorAlignment, so a new column counts as
            // default.
            HorAlignment = StiHorAlignment.Right;

            // Cleared after the base constructor so any size it assigned is discarded.
            base.Size = null;
        }

        public StiBubbleColumn(
            string key,
            string expression,
            string label,
            StiHorAlignment horAlignment,
            StiFormatService textFormat,
            StiTableColumnVisibility visibility,
            string visibilityExpression,
            Color foreColor,
            bool showTotalSummary,
            StiSummaryColumnType summaryType,
            StiHorAlignment summaryAlignment,
            StiHorAlignment headerAlignment,

            bool allowCustomColors,
            Color positiveColor,
            Color negativeColor)
            : base(
                  key,
                  expression,
                  label,
                  horAlignment,
                  textFormat,
                  visibility,
                  visibilityExpression,
                  foreColor,
                  showTotalSummary,
                  summaryType,
                  summaryAlignment,
                  headerAlignment)
        {
            // Shared column settings go to the base constructor; only the three bubble settings
            // are assigned here, and Size is cleared last for the same reason as above.
            AllowCustomColors = allowCustomColors;
            PositiveColor = positiveColor;
            NegativeColor = negativeColor;

            base.Size = null;
        }

        #endregion
    }
}
