/*
 * Defines a measure table column of the colour-scale kind that holds a minimum and a maximum
 * colour and, like the bubble column, carries no column size. The two colours follow one path:
 * SaveToJsonObject writes them, LoadFromJsonObject reads them back, GetUniqueCode mixes them into
 * the base code, and IsDefault compares them with Red and Green through the private
 * ShouldSerialize helpers. Six constructors each forward to the base constructor with the matching
 * signature and end by nulling Size; only the longest one sets the colours, the others keep the
 * Red and Green initializers.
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
    [TypeConverter(typeof(StiColorScaleColumnConverter))]
    public class StiColorScaleColumn :
        StiMeasureColumn,
        IStiColorScaleColumn
    {
        #region Methods

        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // The base output is built first and then edited, so the Size removal below only works
            // after this call.
            var jObject = base.SaveToJsonObject(mode);

            // Colour-scale columns have no size, so the Size entry the base may have written is
            // removed.
            jObject.RemoveProperty("Size");
            // The defaults passed here, Red and Green, are the same values the initializers and
            // the ShouldSerialize helpers use.
            jObject.AddPropertyColor("MinimumColor", MinimumColor, Color.Red);
            jObject.AddPropertyColor("MaximumColor", MaximumColor, Color.Green);

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            // Base properties are read first; the loop then handles only the two colour keys and
            // ignores every other name. A JSON object carrying just MaximumColor leaves
            // MinimumColor at whatever it already held, Red on a new instance.
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "MinimumColor":
                        MinimumColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "MaximumColor":
                        MaximumColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;                }
            }
        }

        public override int GetUniqueCode()
        {
            // With base code h and colour codes a and b, the result is ((h*397)^a)*397^b, so
            // swapping the two colours changes the code. Alignment and other settings count only
            // through the base code.
            var hash = base.GetUniqueCode();

            hash = (hash * 397) ^ MinimumColor.GetHashCode();
            hash = (hash * 397) ^ MaximumColor.GetHashCode();

            return hash;
        }

        /// <summary>
        /// Unlike the bubble column, HorAlignment is not checked here; the column is default when
        /// the base is default and both colours are still Red and Green.
        /// </summary>
        [Browsable(false)]
        public override bool IsDefault =>
            base.IsDefault
            && !ShouldSerializeMinimumColor()
            && !ShouldSerializeMaximumColor();

        public override void CheckRules()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Hidden from the grid and excluded from serialization; every constructor nulls it and
        /// saving strips it.
        /// </summary>
        [Browsable(false)]
        [StiNonSerialized]
        public override StiTableColumnSize Size
        {
            get => base.Size;
            set => base.Size = value;
        }

        /// <summary>
        /// Read from the localization table each time and ignored by Newtonsoft.Json.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("Dashboard", "ColorScale");

        /// <summary>
        /// Found by name through System.ComponentModel even though private, and also called by
        /// IsDefault; the Red here must stay in step with the initializer and DefaultValue.
        /// </summary>
        private bool ShouldSerializeMinimumColor()
        {
            return MinimumColor != Color.Red;
        }

        /// <summary>
        /// Same contract as above, with Green as the comparison value.
        /// </summary>
        private bool ShouldSerializeMaximumColor()
        {
            return MaximumColor != Color.Green;
        }

        /// <summary>
        /// Get-only, so every instance reports the same meter identity.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.ColorScaleColumn;

        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Browsable(false)]
        [DefaultValue(typeof(Color), "Red")]
        public Color MinimumColor { get; set; } = Color.Red;

        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Browsable(false)]
        [DefaultValue(typeof(Color), "Green")]
        public Color MaximumColor { get; set; } = Color.Green;

        #endregion

        #region Ctor

        public StiColorScaleColumn()
            : base()
        {
            // Nulled after the base constructor so any size it set is discarded; every overload
            // below repeats this as its last step.
            base.Size = null;
        }

        public StiColorScaleColumn(
            string expression,
            string label,
            StiHorAlignment horAlignment,
            StiFormatService textFormat)
            : base(
                  expression,
                  label,
                  horAlignment,
                  textFormat)
        {
            // Forwards only the text settings; colours keep their Red and Green initializers.
            base.Size = null;
        }

        public StiColorScaleColumn(
            string expression,
            string label,
            StiHorAlignment horAlignment,
            StiFormatService textFormat,
            StiTableColumnVisibility visibility,
            string visibilityExpression)
            : base(
                  expression,
                  label,
                  horAlignment,
                  textFormat,
                  visibility,
                  visibilityExpression)
        {
            // Adds visibility settings to the previous overload; the colours are left at their
            // initial values here too.
            base.Size = null;
        }

        public StiColorScaleColumn(
            string expression,
            string label,
            StiHorAlignment horAlignment,
            StiFormatService textFormat,
            StiTableColumnVisibility visibility,
            string visibilityExpression,
            bool showTotalSummary,
            StiSummaryColumnType summaryType,
            StiHorAlignment summaryAlignment,
            StiHorAlignment headerAlignment)
            : base(
                  expression,
                  label,
                  horAlignment,
                  textFormat,
                  visibility,
                  visibilityExpression,
                  showTotalSummary,
                  summaryType,
                  summaryAlignment,
                  headerAlignment)
        {
            // Adds the total summary and alignment settings; still no colours are assigned.
            base.Size = null;
        }

        public StiColorScaleColumn(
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
            StiHorAlignment headerAlignment)
            : base(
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
            // Same as the previous overload plus a fore colour, handed to the base.
            base.Size = null;
        }

        public StiColorScaleColumn(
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
            StiHorAlignment headerAlignment)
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
            // The only overload before the last that takes a key; colours stay at their
            // initializer values.
            base.Size = null;
        }

        public StiColorScaleColumn(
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

            Color minimumColor,
            Color maximumColor)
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
            // The only constructor that sets the colours, assigned after the base constructor has
            // run and before Size is cleared.
            MinimumColor = minimumColor;
            MaximumColor = maximumColor;

            base.Size = null;
        }

        #endregion
    }
}
