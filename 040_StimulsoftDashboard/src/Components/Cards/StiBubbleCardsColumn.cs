/*
 * A cards column that shows a measure value as a bubble, with a flag for custom colours and
 * separate colours for positive and negative values. Each bubble setting is stored in three ways:
 * through the StiSerializable attributes with their ShouldSerialize checks, through the JSON save
 * and load pair, and in the hash from GetUniqueCode. Each of these methods calls the base class
 * first and then adds the bubble fields. Several inherited properties are overridden only to
 * change their designer attributes, so they still read and write the base storage.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Components.Cards.Design;
using Stimulsoft.Report.Components.TextFormats;

namespace Stimulsoft.Dashboard.Components.Cards
{
    [TypeConverter(typeof(StiBubbleCardsColumnConverter))]
    public class StiBubbleCardsColumn : 
        StiMeasureCardsColumn, 
        IStiBubbleColumn
    {
        #region Properties
        [DefaultValue(false)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [Browsable(false)]
        public bool AllowCustomColors { get; set; }

        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [TypeConverter(typeof(StiColorConverter))]
        [Browsable(false)]
        [DefaultValue(typeof(Color), "83,126,182")]
        public Color PositiveColor { get; set; } = Color.FromArgb(83, 126, 182);

        /// <summary>
        /// Returns true only when the colour differs from the hex default, which is the same string
        /// SaveToJsonObject passes as its default.
        /// </summary>
        private bool ShouldSerializePositiveColor()
        {
            return PositiveColor != StiColor.Get("537eb6");
        }

        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [TypeConverter(typeof(StiColorConverter))]
        [Browsable(false)]
        [DefaultValue(typeof(Color), "255,0,0")]
        public Color NegativeColor { get; set; } = StiColor.Get("ff0000");

        /// <summary>
        /// Works like ShouldSerializePositiveColor: it compares against the same red hex default
        /// used in the initializer and in SaveToJsonObject.
        /// </summary>
        private bool ShouldSerializeNegativeColor()
        {
            return NegativeColor != StiColor.Get("ff0000");
        }

        /// <summary>
        /// Overridden only to hide the property from the property grid; the value still lives in
        /// the base class.
        /// </summary>
        [Browsable(false)]
        public override Color ForeColor 
        { 
            get { return base.ForeColor; } 
            set { base.ForeColor = value; } 
        }

        /// <summary>
        /// Declared again so this class can carry its own designer and serialization attributes;
        /// get and set pass through to the base class.
        /// </summary>
        [DefaultValue(StiHorAlignment.Center)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        public override StiHorAlignment HorAlignment 
        { 
            get { return base.HorAlignment; } 
            set { base.HorAlignment = value; } 
        }

        /// <summary>
        /// The display name is looked up in the localization table under the "Chart" group on every
        /// read; JsonIgnore keeps Json.NET from writing it.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.Get("Chart", "Bubble");

        /// <summary>
        /// Hidden from the property grid like ForeColor; storage and behaviour stay in the base
        /// class.
        /// </summary>
        [Browsable(false)]
        public override bool WordWrap 
        { 
            get { return base.WordWrap; } 
            set { base.WordWrap = value; } 
        }
        #endregion

        #region Methods
        /// <summary>
        /// The base class writes the shared column settings first. The four bubble settings are
        /// then added, each with the value that counts as its default.
        /// </summary>
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyEnum("HorAlignment", this.HorAlignment, StiHorAlignment.Center);
            jObject.AddPropertyBool("AllowCustomColors", this.AllowCustomColors, false);
            jObject.AddPropertyColor("PositiveColor", this.PositiveColor, StiColor.Get("#537eb6"));
            jObject.AddPropertyColor("NegativeColor", this.NegativeColor, StiColor.Get("#ff0000"));

            return jObject;
        }

        /// <summary>
        /// The base class reads its own properties first. This loop only picks out the bubble
        /// names, so unknown names are ignored and a missing name leaves the value set by the
        /// constructor or initializer.
        /// </summary>
        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "HorAlignment":
                        this.HorAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiHorAlignment>(property);
                        break;
                    case "AllowCustomColors":
                        this.AllowCustomColors = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;
                    case "PositiveColor":
                        this.PositiveColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;
                    case "NegativeColor":
                        this.NegativeColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;
                }
            }
        }

        /// <summary>
        /// Uses the same multiply-by-397-then-XOR chain as the base class. For example, with a base
        /// code of 1 and AllowCustomColors false (bool hash 0), the first step gives 1*397 ^ 0 =
        /// 397. Alignment is not added here because the base hash already covers it.
        /// </summary>
        public override int GetUniqueCode()
        {
            var hashCode = base.GetUniqueCode();
            hashCode = (hashCode * 397) ^ AllowCustomColors.GetHashCode();
            hashCode = (hashCode * 397) ^ PositiveColor.GetHashCode();
            hashCode = (hashCode * 397) ^ NegativeColor.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// True only when the base check passes and every bubble setting has its default value,
        /// measured by the same ShouldSerialize checks that decide serialization.
        /// </summary>
        [Browsable(false)]
        public override bool IsDefault => base.IsDefault && 
            HorAlignment == StiHorAlignment.Center && 
            !AllowCustomColors && 
            !ShouldSerializePositiveColor() && 
            !ShouldSerializeNegativeColor();
        #endregion

        #region Properties
        /// <summary>
        /// Tells the meter framework that this column is of the bubble kind.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.BubbleCardsColumn;
        #endregion

        #region Constructor
        public StiBubbleCardsColumn() : base()
        {
        }

        /// <summary>
        /// The shared settings, including wrapLine, are passed to the base constructor; only the
        /// three bubble settings are stored here, after the base constructor has run.
        /// </summary>
        public StiBubbleCardsColumn(string key, string expression, string label,
            StiHorAlignment horAlignment, StiVertAlignment vertAlignment, int height,
            StiFormatService textFormat, StiCardsColumnVisibility visibility, string visibilityExpression, 
            Color foreColor, bool allowCustomColors, Color positiveColor, Color negativeColor, bool wrapLine) 
            : base(key, expression, label, horAlignment, vertAlignment, height, textFormat, visibility, 
                   visibilityExpression, foreColor, wrapLine)
        {
            this.AllowCustomColors = allowCustomColors;
            this.PositiveColor = positiveColor;
            this.NegativeColor = negativeColor;
        }
        #endregion
    }
}
