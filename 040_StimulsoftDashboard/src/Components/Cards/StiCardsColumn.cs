/*
 * An abstract base for cards columns, built on StiMeter, that holds the settings used to display
 * one column. These are alignment, text colour, font, text format, visibility and its expression,
 * height, wrapping, a TopN filter and a dashboard interaction. The settings are persisted through
 * StiSerializable attributes and ShouldSerialize methods, and again through a JSON save and load
 * pair that writes mostly non-default values. Clone replaces the reference-typed settings with
 * copies, and GetUniqueCode folds most settings into a single hash. Subclasses extend each of
 * these methods and call the base version first.
 */
using System;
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
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.Cards.Design;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Interactions.Design;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using Font = System.Drawing.Font;

namespace Stimulsoft.Dashboard.Components.Cards
{
    /// <summary>
    /// The interfaces let shared dashboard helpers treat a column as something that has alignment,
    /// colour, font, format, TopN and interaction, without knowing the concrete column type.
    /// </summary>
    [TypeConverter(typeof(StiCardsColumnConverter))]
    public abstract class StiCardsColumn : 
        StiMeter, 
        IStiCardsColumn,
        IStiHorAlignment,
        IStiVertAlignment,
        IStiForeColor,
        IStiTextFormat,
        IStiDataFormat,
        IStiFont,
        IStiWordWrap,
        IStiDataTopN,
        IStiElementInteraction
    {
        #region Properties
        /// <summary>
        /// Virtual so subclasses can declare it again with different attributes while keeping this
        /// storage.
        /// </summary>
        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [StiCategory("Appearance")]
        [DefaultValue(StiHorAlignment.Center)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public virtual StiHorAlignment HorAlignment { get; set; } = StiHorAlignment.Center;

        [StiCategory("Appearance")]
        [DefaultValue(StiVertAlignment.Center)]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [TypeConverter(typeof(StiEnumConverter))]
        [StiSerializable]
        public StiVertAlignment VertAlignment { get; set; } = StiVertAlignment.Center;

        /// <summary>
        /// Transparent is the default; ShouldSerializeForeColor and SaveToJsonObject both treat it
        /// as "no colour set".
        /// </summary>
        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [StiCategory("Appearance")]
        [Description("The foreground color of this component, which is used to display text.")]
        [TypeConverter(typeof(StiStyleColorConverter))]
        [DefaultValue(typeof(Color), "Transparent")]
        [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public virtual Color ForeColor { get; set; } = Color.Transparent;

        private bool ShouldSerializeForeColor()
        {
            return ForeColor != Color.Transparent;
        }

        /// <summary>
        /// Defaults to a general format object, so a new column is never null here unless a
        /// constructor passes null.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class, StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [StiCategory("Behavior")]
        [Editor("Stimulsoft.Report.Components.TextFormats.Design.StiTextFormatEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiWpfEditor(StiWpfEditorType.TextFormat)]
        public virtual StiFormatService TextFormat { get; set; } = new StiGeneralFormatService();

        /// <summary>
        /// Returns true for any format that is not general, including null, because null fails the
        /// type test.
        /// </summary>
        private bool ShouldSerializeTextFormat()
        {
            return !(TextFormat is StiGeneralFormatService);
        }

        /// <summary>
        /// Checks the format types in a fixed order and returns the first match. A null format, or
        /// any type not listed, falls through to General.
        /// </summary>
        public StiDataFormatKind GetDataFormat()
        {
            if (this.TextFormat is StiBooleanFormatService) return StiDataFormatKind.Boolean;
            if (this.TextFormat is StiPercentageFormatService) return StiDataFormatKind.Percent;
            if (this.TextFormat is StiCurrencyFormatService) return StiDataFormatKind.Money;
            if (this.TextFormat is StiNumberFormatService) return StiDataFormatKind.Number;
            if (this.TextFormat is StiDateFormatService) return StiDataFormatKind.Date;
            if (this.TextFormat is StiTimeFormatService) return StiDataFormatKind.Time;

            return StiDataFormatKind.General;
        }

        /// <summary>
        /// Starts as a fresh instance; SaveToJsonObject and GetUniqueCode check it for null before
        /// use.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiDataTopN TopN { get; set; } = new StiDataTopN();

        [StiOrder(180)]
        [Description("The font used to display text in the component.")]
        [StiSerializable]
        [StiCategory("Appearance")]
        [Editor("Stimulsoft.Report.Design.Components.StiFontEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [TypeConverter(typeof(StiExpressionFontConverter))]
        public virtual Font Font { get; set; } = new Font("Arial", 10);

        /// <summary>
        /// Returns true when the font is null or differs from Arial 10 regular in name, size in
        /// points or style. For example, Arial 10 Bold returns true.
        /// </summary>
        private bool ShouldSerializeFont()
        {
            return Font == null || Font.Name != "Arial" || Font.SizeInPoints != 10 || Font.Style != FontStyle.Regular;
        }

        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [Browsable(false)]
        [DefaultValue(StiCardsColumnVisibility.True)]
        [TypeConverter(typeof(StiEnumConverter))]
        public virtual StiCardsColumnVisibility Visibility { get; set; } = StiCardsColumnVisibility.True;

        /// <summary>
        /// Null means no expression; SaveToJsonObject and GetUniqueCode skip it when it is null.
        /// </summary>
        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [DefaultValue(null)]
        [Browsable(false)]
        public virtual string VisibilityExpression { get; set; }

        [StiSerializable(StiSerializeTypes.SerializeToDesigner | StiSerializeTypes.SerializeToSaveLoad | StiSerializeTypes.SerializeToDocument)]
        [DefaultValue(0)]
        [StiCategory("Appearance")]
        public int Height { get; set; }

        /// <summary>
        /// A height of 0 is the default and is not serialized.
        /// </summary>
        private bool ShouldSerializeHeight()
        {
            return Height != 0;
        }

        /// <summary>
        /// Combines the base check with visibility, expression, horizontal alignment, text format,
        /// fore colour and word wrap. Note that the alignment test here uses Left.
        /// </summary>
        [Browsable(false)]
        public override bool IsDefault => base.IsDefault && Visibility == StiCardsColumnVisibility.True &&
            VisibilityExpression == null && HorAlignment == StiHorAlignment.Left &&
            !ShouldSerializeTextFormat() && !ShouldSerializeForeColor() && !WordWrap;

        /// <summary>
        /// Defaults to true; SaveToJsonObject passes true as its default, so the two agree.
        /// </summary>
        [DefaultValue(true)]
        [TypeConverter(typeof(StiBoolConverter))]
        [StiCategory("Appearance")]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiSerializable]
        public bool WrapLine { get; set; } = true;

        /// <summary>
        /// The backing field for WordWrap; the setter only writes when the value actually changes,
        /// and does nothing else.
        /// </summary>
        private bool wordWrap = false;
        [DefaultValue(false)]
        [TypeConverter(typeof(StiBoolConverter))]
        [StiCategory("Behavior")]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiSerializable]
        [Description("Indicates that the multiline text wraps words or not.")]
        public virtual bool WordWrap
        {
            get => this.wordWrap;
            set
            {
                if (this.wordWrap != value)
                {
                    this.wordWrap = value;
                }
            }
        }

        [StiSerializable(StiSerializationVisibility.Class)]
        [TypeConverter(typeof(StiDashboardInteractionConverter))]
        [Browsable(false)]
        public virtual IStiDashboardInteraction DashboardInteraction { get; set; } = new StiCardsColumnDashboardInteraction();

        /// <summary>
        /// A null interaction counts as non-default and is serialized. Otherwise the object must
        /// implement IStiDefault, or the cast throws.
        /// </summary>
        private bool ShouldSerializeDashboardInteraction()
        {
            return DashboardInteraction == null || !((IStiDefault)DashboardInteraction).IsDefault;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The base class writes its settings first. Scalar settings are passed with their
        /// defaults. TextFormat is written as a nested object only when it is non-null and not
        /// general. TopN and VisibilityExpression are written only when they are non-null.
        /// </summary>
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyEnum("HorAlignment", this.HorAlignment, StiHorAlignment.Center);
            jObject.AddPropertyEnum("VertAlignment", this.VertAlignment, StiVertAlignment.Center);
            jObject.AddPropertyColor("ForeColor", this.ForeColor, Color.Transparent);
            jObject.AddPropertyEnum("Visibility", this.Visibility, StiTableColumnVisibility.True);
            jObject.AddPropertyFontArial10("Font", this.Font);
            jObject.AddPropertyInt("Height", this.Height);
            jObject.AddPropertyBool("WrapLine", this.WrapLine, true);
            jObject.AddPropertyBool("WordWrap", this.WordWrap);

            // Both checks are needed: the type test alone lets null through, and SaveToJsonObject
            // cannot be called on null.
            if (!(this.TextFormat is StiGeneralFormatService) && this.TextFormat != null)
            {
                jObject.AddPropertyJObject("TextFormat", this.TextFormat.SaveToJsonObject(mode));
            }
            if (this.TopN != null)
            {
                jObject.AddPropertyJObject("TopN", this.TopN.SaveToJsonObject(mode));
            }
            if (this.VisibilityExpression != null)
            {
                jObject.AddPropertyStringNullOrEmpty("VisibilityExpression", this.VisibilityExpression);
            }

            return jObject;
        }

        /// <summary>
        /// The base class reads its properties first, then each known name overwrites the matching
        /// setting. Names not listed are ignored, and absent names keep their current values.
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
                    case "VertAlignment":
                        this.VertAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiVertAlignment>(property);
                        break;
                    // The nested object is handed to the format factory, which picks the concrete
                    // format type. The cast throws if the JSON value is not an object.
                    case "TextFormat":
                        this.TextFormat = StiFormatService.CreateFromJsonObject((JObject)property.Value);
                        break;
                    case "ForeColor":
                        this.ForeColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;
                    case "Visibility":
                        this.Visibility = StiJsonReportObjectHelper.DeserializeEnum<StiCardsColumnVisibility>(property);
                        break;
                    case "VisibilityExpression":
                        this.VisibilityExpression = StiJsonReportObjectHelper.DeserializeString(property);
                        break;
                    case "Font":
                        // The current font is passed along with the JSON property, so the helper
                        // has an existing font to work from.
                        this.Font = StiJsonReportObjectHelper.DeserializeFont(property, this.Font);
                        break;
                    case "Height":
                        this.Height = StiJsonReportObjectHelper.DeserializeInt(property);
                        break;
                    case "WrapLine":
                        this.WrapLine = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;
                    // A new TopN is created before loading, so no settings from the previous
                    // instance carry over into the loaded one.
                    case "TopN":
                        this.TopN = new StiDataTopN();
                        this.TopN.LoadFromJsonObject((JObject)property.Value);
                        break;
                    case "WordWrap":
                        this.WordWrap = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;
                }
            }
        }

        /// <summary>
        /// After the base clone, TopN, TextFormat and DashboardInteraction are replaced with their
        /// own copies, so the clone does not share these objects with the original. TopN and
        /// TextFormat must be non-null here. The interaction becomes null if it is not ICloneable
        /// or if its copy is not a StiDashboardInteraction.
        /// </summary>
        public override object Clone()
        {
            var column = base.Clone() as StiCardsColumn;

            column.TopN = this.TopN.Clone() as StiDataTopN;
            column.TextFormat = this.TextFormat.Clone() as StiFormatService;
            column.DashboardInteraction = (this.DashboardInteraction as ICloneable)?.Clone() as StiDashboardInteraction;
            
            return column;
        }

        /// <summary>
        /// Folds each setting in with hash = hash * 397 ^ value. TextFormat uses GetHashCode, while
        /// TopN uses its own GetUniqueCode. Null references add 0, and a null VisibilityExpression
        /// adds no step at all, so the hash is simply left as it was after Height.
        /// </summary>
        public override int GetUniqueCode()
        {
            var hashCode = base.GetUniqueCode();
            hashCode = (hashCode * 397) ^ HorAlignment.GetHashCode();
            hashCode = (hashCode * 397) ^ VertAlignment.GetHashCode();
            hashCode = (hashCode * 397) ^ (TextFormat != null ? TextFormat.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (TopN != null ? TopN.GetUniqueCode() : 0);
            hashCode = (hashCode * 397) ^ ForeColor.GetHashCode();
            hashCode = (hashCode * 397) ^ Visibility.GetHashCode();
            hashCode = (hashCode * 397) ^ WrapLine.GetHashCode();
            hashCode = (hashCode * 397) ^ WordWrap.GetHashCode();
            hashCode = (hashCode * 397) ^ Height.GetHashCode();
            
            if (this.VisibilityExpression != null)
                hashCode = (hashCode * 397) ^ this.VisibilityExpression.GetHashCode();

            return hashCode;
        }
        #endregion

        #region Constructor
        public StiCardsColumn() : base()
        {
        }

        /// <summary>
        /// key and label are stored along with the other settings.
        /// </summary>
        public StiCardsColumn(string key, string expression, string label,
            StiHorAlignment horAlignment, StiVertAlignment vertAlignment, int height,
            StiFormatService textFormat, StiCardsColumnVisibility visibility, string visibilityExpression,
            Color foreColor, bool wrapLine)
        {
            this.Key = key;
            this.Label = label;
            this.Expression = expression;
            this.HorAlignment = horAlignment;
            this.VertAlignment = vertAlignment;
            this.TextFormat = textFormat;
            this.Visibility = visibility;
            this.VisibilityExpression = visibilityExpression;
            this.ForeColor = foreColor;
            this.Height = height;
            this.WrapLine = wrapLine;
        }

        /// <summary>
        /// The same as the previous constructor, but it also replaces the default TopN with the one
        /// given, storing it as passed.
        /// </summary>
        public StiCardsColumn(string key, string expression, string label,
            StiHorAlignment horAlignment, StiVertAlignment vertAlignment, int height,
            StiFormatService textFormat, StiDataTopN topN, StiCardsColumnVisibility visibility,
            string visibilityExpression, Color foreColor, bool wrapLine)
        {
            this.Key = key;
            this.Label = label;
            this.Expression = expression;
            this.HorAlignment = horAlignment;
            this.VertAlignment = vertAlignment;
            this.TextFormat = textFormat;
            this.TopN = topN;
            this.Visibility = visibility;
            this.VisibilityExpression = visibilityExpression;
            this.ForeColor = foreColor;
            this.Height = height;
            this.WrapLine = wrapLine;
        }
        #endregion
    }
}
