/*
 * Defines the shared base of dashboard table columns: alignments, text format, fore color,
 * visibility and summary settings, plus TopN filter, size and interaction sub-objects. It also
 * supplies JSON save and load, cloning, hashing and default detection. SaveToJsonObject writes a
 * nested object only when it is present and writes a text format only when it is not the general
 * one; LoadFromJsonObject reads the same keys back and also accepts a boolean Visible key.
 * IsDefault, the private ShouldSerialize methods, the property initializers and the save calls all
 * rely on the same default values, so changing one default means updating each of them.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.Table.Design;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Interactions.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using System.Drawing.Design;
using System;
using System.ComponentModel;
using System.Drawing;

using Stimulsoft.Report.Components;

namespace Stimulsoft.Dashboard.Components.Table
{
    /// <summary>
    /// Represents a dashboard table column, defines the column’s width, content format, alignment, text,
    /// and other properties.
    /// </summary>
    [TypeConverter(typeof(StiTableColumnConverter))]
    public abstract class StiTableColumn : StiMeter,
        IStiHorAlignment,
        IStiTextFormat,
        IStiDataFormat,
        IStiTableColumn,
        IStiForeColor,
        IStiDataTopN,
        IStiElementInteraction,
        IStiTableColumnSize
    {
        #region Methods

        /// <summary>
        /// Represents the object as the JSON object.
        /// </summary>
        /// <param name="mode">A serialization mode.</param>
        /// <returns>The converted JSON object.</returns>
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            // The base object is filled first and this class adds its own keys to it; every
            // default passed here matches the property initializers and the checks in IsDefault.
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyEnum(nameof(HorAlignment), HorAlignment, StiHorAlignment.Left);
            jObject.AddPropertyEnum(nameof(SummaryAlignment), SummaryAlignment, StiHorAlignment.Right);
            jObject.AddPropertyEnum(nameof(HeaderAlignment), HeaderAlignment, StiHorAlignment.Center);
            jObject.AddPropertyColor(nameof(ForeColor), ForeColor, Color.Transparent);
            jObject.AddPropertyBool(nameof(ShowTotalSummary), ShowTotalSummary);
            jObject.AddPropertyEnum(nameof(SummaryType), SummaryType, StiSummaryColumnType.Sum);
            jObject.AddPropertyEnum(nameof(Visibility), Visibility, StiTableColumnVisibility.True);

            // A general format is skipped, and so is a null one. On load, a missing TextFormat key
            // leaves whatever the property already holds, which is a general format on a newly
            // constructed column.
            if (!(TextFormat is StiGeneralFormatService) && TextFormat != null)
            {
                jObject.AddPropertyJObject(nameof(TextFormat), TextFormat.SaveToJsonObject(mode));
            }

            if (TopN != null)
            {
                jObject.AddPropertyJObject(nameof(TopN), TopN.SaveToJsonObject(mode));
            }

            jObject.AddPropertyStringIfNotNull(nameof(VisibilityExpression), VisibilityExpression);

            // Size and TopN are written as nested objects only when non-null, so a null sub-object
            // leaves no key at all, and loading such JSON keeps the instance's current value.
            if (Size != null)
            {
                jObject.AddPropertyJObject(nameof(Size), Size.SaveToJsonObject(mode));
            }

            // Only a StiTableColumnDashboardInteraction is written; an interaction of any other
            // type, or null, produces no key.
            if (DashboardInteraction is StiTableColumnDashboardInteraction dashboardInteraction)
            {
                jObject.AddPropertyJObject(nameof(DashboardInteraction), dashboardInteraction.SaveToJsonObject(mode));
            }

            return jObject;
        }
        
        /// <summary>
        /// Loads the object from the JSON object.
        /// </summary>
        /// <param name="jObject">The JSON object which is necessary to be loaded.</param>
        public override void LoadFromJsonObject(JObject jObject)
        {
            // Base keys are loaded first. The switch below ignores any key it does not name, so
            // keys handled by the base class, or unknown keys, pass through without error.
            base.LoadFromJsonObject(jObject);

            // Keys are applied in the order they appear in the JSON. If both Visible and
            // Visibility are present, whichever comes later decides the final Visibility.
            foreach (var jProperty in jObject.Properties())
            {
                switch (jProperty.Name)
                {
                    case nameof(DashboardInteraction):
                        {
                            // The loaded interaction is assigned only if it is a
                            // StiTableColumnDashboardInteraction; any other result leaves the
                            // current DashboardInteraction unchanged.
                            if (StiDashboardInteractionLoader.LoadInteractionFromJsonObject((JObject)jProperty.Value) is StiTableColumnDashboardInteraction interaction)
                                DashboardInteraction = interaction;

                            break;
                        }

                    case nameof(HorAlignment):
                        HorAlignment = jProperty.DeserializeEnum<StiHorAlignment>();
                        break;

                    case nameof(HeaderAlignment):
                        HeaderAlignment = jProperty.DeserializeEnum<StiHorAlignment>();
                        break;

                    case nameof(SummaryAlignment):
                        SummaryAlignment = jProperty.DeserializeEnum<StiHorAlignment>();
                        break;

                    case nameof(SummaryType):
                        SummaryType = jProperty.DeserializeEnum<StiSummaryColumnType>();
                        break;

                    case nameof(TextFormat):
                        TextFormat = StiFormatService.CreateFromJsonObject((JObject)jProperty.Value);
                        break;

                    // A boolean Visible key maps true to Visibility.True and false to
                    // Visibility.False, mirroring the Visible property setter.
                    case "Visible":
                        Visibility = jProperty.DeserializeBool() ? StiTableColumnVisibility.True : StiTableColumnVisibility.False;
                        break;

                    case nameof(ShowTotalSummary):
                        ShowTotalSummary = jProperty.DeserializeBool();
                        break;

                    case nameof(ForeColor):
                        ForeColor = jProperty.DeserializeColor();
                        break;

                    case nameof(TopN):
                        // A fresh TopN replaces any existing one, so settings not present in the
                        // JSON fall back to the new object's defaults.
                        TopN = new StiDataTopN();
                        TopN.LoadFromJsonObject((JObject)jProperty.Value);
                        break;

                    case nameof(Visibility):
                        Visibility = jProperty.DeserializeEnum<StiTableColumnVisibility>();
                        break;

                    case nameof(VisibilityExpression):
                        VisibilityExpression = jProperty.DeserializeString();
                        break;

                    case nameof(Size):
                        // Unlike TopN, an existing Size is reused, so the JSON values are applied
                        // over its current state; a new object is created only when Size is null.
                        if (Size == null)
                            Size = new StiTableColumnSize();

                        Size.LoadFromJsonObject((JObject)jProperty.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            // The base copy is taken first; the four nested objects are then replaced with the
            // results of their own Clone calls, so edits to those parts of the copy do not go
            // through the original's objects.
            var column = base.Clone() as StiTableColumn;

            column.TopN = TopN?.Clone() as StiDataTopN;
            column.TextFormat = TextFormat?.Clone() as StiFormatService;
            // If the interaction is not ICloneable, or its clone is not a StiDashboardInteraction,
            // the copy's DashboardInteraction ends up null.
            column.DashboardInteraction = (DashboardInteraction as ICloneable)?.Clone() as StiDashboardInteraction;
            column.Size = Size?.Clone() as StiTableColumnSize;

            return column;
        }

        private bool ShouldSerializeTextFormat()
        {
            // Any non-general format counts as worth serializing, including a null TextFormat,
            // which a constructor can set.
            return !(this.TextFormat is StiGeneralFormatService);
        }

        /// <summary>
        /// Maps the text format to a data format kind by testing types in a fixed order, and the
        /// first match wins. A format type that passes more than one test reports the earlier kind,
        /// and a null or unmatched format yields General.
        /// </summary>
        public StiDataFormatKind GetDataFormat()
        {
            if (this.TextFormat is StiBooleanFormatService)
                return StiDataFormatKind.Boolean;

            if (this.TextFormat is StiPercentageFormatService)
                return StiDataFormatKind.Percent;

            if (this.TextFormat is StiCurrencyFormatService)
                return StiDataFormatKind.Money;

            if (this.TextFormat is StiNumberFormatService)
                return StiDataFormatKind.Number;

            if (this.TextFormat is StiDateFormatService)
                return StiDataFormatKind.Date;

            if (this.TextFormat is StiTimeFormatService)
                return StiDataFormatKind.Time;

            return StiDataFormatKind.General;
        }

        private bool ShouldSerializeForeColor()
        {
            // Transparent is the default fore color, so only a real color counts as set; IsDefault
            // uses this check too.
            return this.ForeColor != Color.Transparent;
        }

        public virtual void CheckRules()
        {
            // Only the size settings have rules to check here; a null Size skips the check.
            Size?.CheckRules();
        }

        private bool ShouldSerializeSize()
        {
            // A null Size counts as non-default, so it is reported as serializable, and IsDefault
            // also returns false when Size is null.
            return Size == null || !Size.IsDefault;
        }

        private bool ShouldSerializeDashboardInteraction()
        {
            // A null interaction is treated the same way as a non-default one, so IsDefault is
            // false when DashboardInteraction is null.
            return DashboardInteraction == null || !DashboardInteraction.IsDefault;
        }

        public override int GetUniqueCode()
        {
            // Unchecked arithmetic lets the repeated multiplications wrap on overflow instead of
            // throwing in a checked context.
            unchecked
            {
                // Each setting is folded in by multiplying the running value and XOR-ing the next
                // field. For example, with a base code of 1 and an alignment that casts to 2, the
                // first step gives 1 * 397 = 397, and 397 ^ 2 = 399.
                var hashCode = base.GetUniqueCode();
                hashCode = (hashCode * 397) ^ (int)HorAlignment;
                hashCode = (hashCode * 397) ^ (int)SummaryAlignment;
                hashCode = (hashCode * 397) ^ (int)HeaderAlignment;
                hashCode = (hashCode * 397) ^ (int)SummaryType;
                hashCode = (hashCode * 397) ^ ShowTotalSummary.GetHashCode();
                hashCode = (hashCode * 397) ^ (TopN != null ? TopN.GetUniqueCode() : 0);
                hashCode = (hashCode * 397) ^ ForeColor.GetHashCode();
                // TextFormat contributes through GetHashCode, while TopN contributes through
                // GetUniqueCode; a null nested value contributes 0 but still takes part in a
                // multiply step.
                hashCode = (hashCode * 397) ^ (TextFormat != null ? TextFormat.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Visibility.GetHashCode();

                // A null VisibilityExpression or Size skips its step entirely, rather than mixing
                // in 0 as TopN and TextFormat do.
                if (VisibilityExpression != null)
                    hashCode = (hashCode * 397) ^ VisibilityExpression.GetHashCode();

                if (Size != null)
                    hashCode = (hashCode * 397) ^ Size.GetHashCode();

                return hashCode;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The column is default only when the base is default and every setting equals the value
        /// used as its default in the save calls. TextFormat, ForeColor and DashboardInteraction
        /// are judged through their ShouldSerialize checks, and a non-null default Size is also
        /// required.
        /// </summary>
        [Browsable(false)]
        public override bool IsDefault
        {
            get
            {
                return
                    base.IsDefault &&
                    Visibility == StiTableColumnVisibility.True &&
                    VisibilityExpression == null &&
                    !ShowTotalSummary &&
                    SummaryType == StiSummaryColumnType.Sum &&
                    HorAlignment == StiHorAlignment.Left &&
                    SummaryAlignment == StiHorAlignment.Right &&
                    HeaderAlignment == StiHorAlignment.Center &&
                    !ShouldSerializeTextFormat() &&
                    !ShouldSerializeForeColor() &&
                    !ShouldSerializeDashboardInteraction() &&
                    Size != null && Size.IsDefault;
            }
        }
        #endregion

        #region IStiHorAlignment
        /// <summary>
        /// Gets or sets value of horizontal alignment.
        /// </summary>
        [DefaultValue(StiHorAlignment.Left)]
        [StiSerializable]
        [StiCategory("Appearance")]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public virtual StiHorAlignment HorAlignment { get; set; } = StiHorAlignment.Left;
        #endregion

        #region IStiTextFormat
        /// <summary>
        /// Gets or sets data format that will be used in this column in format [DotNetTypeName]Service, for example StiNumberFormatService.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [StiCategory("Behavior")]
        [Editor("Stimulsoft.Report.Components.TextFormats.Design.StiTextFormatEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiWpfEditor(Base.Design.StiWpfEditorType.TextFormat)]
        public virtual StiFormatService TextFormat { get; set; } = new StiGeneralFormatService();
        #endregion

        #region IStiForeColor
        /// <summary>
        /// Gets or sets a color of output text.
        /// </summary>
        [Description("The foreground color of this component, which is used to display text.")]
        [StiSerializable]
        [StiCategory("Appearance")]
        [TypeConverter(typeof(StiStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [DefaultValue(typeof(Color), "Transparent")]
        public virtual Color ForeColor { get; set; } = Color.Transparent;
        #endregion

        #region IStiTableColumnSize
        /// <summary>
        /// Gets or sets size settings of the column.
        /// </summary>
        [Description("Gets or sets settings of the legend.")]
        [StiCategory("Behavior")]
        [StiSerializable(StiSerializationVisibility.List)]
        public virtual StiTableColumnSize Size { get; set; } = new StiTableColumnSize();
        #endregion

        #region IStiElementInteraction
        /// <summary>
        /// Gets or sets dashboard interactions.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [TypeConverter(typeof(StiDashboardInteractionConverter))]
        [Browsable(false)]
        public virtual IStiDashboardInteraction DashboardInteraction { get; set; } = new StiTableColumnDashboardInteraction();
        #endregion

        #region IStiDataTopN
        /// <summary>
        /// Gets or sets settings of TopN filter.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public StiDataTopN TopN { get; set; } = new StiDataTopN();
        #endregion

        #region Obsolete
        /// <summary>
        /// Gets or sets value of header horizontal alignment.
        /// </summary>
        [DefaultValue(StiHorAlignment.Center)]
        [StiSerializable]
        [StiCategory("Appearance")]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public virtual StiHorAlignment HeaderAlignment { get; set; } = StiHorAlignment.Center;

        /// <summary>
        /// Gets or sets value of summary horizontal alignment.
        /// </summary>
        [DefaultValue(StiHorAlignment.Right)]
        [StiSerializable]
        [StiCategory("Appearance")]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public virtual StiHorAlignment SummaryAlignment { get; set; } = StiHorAlignment.Right;

        /// <summary>
        /// Please use 'Visibility' property instead 'Visible' property.
        /// </summary>
        [Obsolete("Please use 'Visibility' property instead 'Visible' property!")]
        [DefaultValue(true)]
        [TypeConverter(typeof(StiBoolConverter))]
        [EditorAttribute("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [Browsable(false)]
        public virtual bool Visible
        {
            get
            {
                // Any Visibility other than True reads as false here.
                return Visibility == StiTableColumnVisibility.True;
            }
            set
            {
                // Setting the property stores only True or False, replacing whatever Visibility
                // held before.
                Visibility = value ? StiTableColumnVisibility.True : StiTableColumnVisibility.False;
            }
        }

        /// <summary>
        /// Gets or sets displaying visibility.
        /// </summary>
        [DefaultValue(StiTableColumnVisibility.True)]
        [TypeConverter(typeof(StiEnumConverter))]
        [StiSerializable]
        [Browsable(false)]
        public virtual StiTableColumnVisibility Visibility { get; set; }

        /// <summary>
        /// Gets or sets the expression for automatic definition of displaying visibility.
        /// </summary>
        [DefaultValue(null)]
        [StiSerializable]
        [Browsable(false)]
        public virtual string VisibilityExpression { get; set; }

        /// <summary>
        /// Gets or sets of displaying summary values for this column.
        /// </summary>
        [DefaultValue(false)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiSerializable]
        [StiCategory("Main")]
        public virtual bool ShowTotalSummary { get; set; }

        /// <summary>
        /// The type of aggregression function which will be calculated.
        /// </summary>
        [DefaultValue(StiSummaryColumnType.Sum)]
        [TypeConverter(typeof(StiEnumConverter))]
        [StiSerializable]
        [Browsable(false)]
        public virtual StiSummaryColumnType SummaryType { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves every property at its initializer value, except Visibility and SummaryType, which
        /// have no initializer.
        /// </summary>
        public StiTableColumn()
        {
        }

        /// <summary>
        /// Passes the key, expression and label to the base constructor; all column settings stay
        /// at their initial values.
        /// </summary>
        public StiTableColumn(string key, string expression, string label) : base(key, expression, label)
        {
        }

        /// <summary>
        /// Besides the alignment and format, only Visibility is set explicitly, to True; a null
        /// textFormat replaces the general default and is then skipped when saving.
        /// </summary>
        public StiTableColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat) : base(expression, label)
        {
            HorAlignment = horAlignment;
            TextFormat = textFormat;
            Visibility = StiTableColumnVisibility.True;
        }

        /// <summary>
        /// Visibility and its expression come from the caller; summary, header and color settings
        /// keep their initial values.
        /// </summary>
        public StiTableColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, 
            StiTableColumnVisibility visibility, string visibilityExpression) : base(expression, label)
        {
            HorAlignment = horAlignment;
            TextFormat = textFormat;
            Visibility = visibility;
            VisibilityExpression = visibilityExpression;
        }

        /// <summary>
        /// Sets every display setting except ForeColor, which stays Transparent.
        /// </summary>
        public StiTableColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, 
            StiTableColumnVisibility visibility, string visibilityExpression, bool showTotalSummary,
            StiSummaryColumnType summaryType, StiHorAlignment summaryAlignment, StiHorAlignment headerAlignment) : base(expression, label)
        {
            HorAlignment = horAlignment;
            TextFormat = textFormat;
            Visibility = visibility;
            VisibilityExpression = visibilityExpression;
            ShowTotalSummary = showTotalSummary;
            SummaryType = summaryType;
            SummaryAlignment = summaryAlignment;
            HeaderAlignment = headerAlignment;
        }

        /// <summary>
        /// Same as the previous overload, but ForeColor is also taken from the caller.
        /// </summary>
        public StiTableColumn(string expression, string label, StiHorAlignment horAlignment, StiFormatService textFormat, 
            StiTableColumnVisibility visibility, string visibilityExpression, Color foreColor, bool showTotalSummary,
            StiSummaryColumnType summaryType, StiHorAlignment summaryAlignment, StiHorAlignment headerAlignment) : base(expression, label)
        {
            HorAlignment = horAlignment;
            TextFormat = textFormat;
            Visibility = visibility;
            VisibilityExpression = visibilityExpression;
            ForeColor = foreColor;
            ShowTotalSummary = showTotalSummary;
            SummaryType = summaryType;
            SummaryAlignment = summaryAlignment;
            HeaderAlignment = headerAlignment;
        }

        /// <summary>
        /// Same settings as the previous overload, but the key is also passed to the base
        /// constructor instead of being left to it.
        /// </summary>
        public StiTableColumn(string key, string expression, string label, StiHorAlignment horAlignment, 
            StiFormatService textFormat, StiTableColumnVisibility visibility, string visibilityExpression, Color foreColor, bool showTotalSummary,
            StiSummaryColumnType summaryType, StiHorAlignment summaryAlignment, StiHorAlignment headerAlignment) : base(key, expression, label)
        {
            HorAlignment = horAlignment;
            TextFormat = textFormat;
            Visibility = visibility;
            VisibilityExpression = visibilityExpression;
            ForeColor = foreColor;
            ShowTotalSummary = showTotalSummary;
            SummaryType = summaryType;
            SummaryAlignment = summaryAlignment;
            HeaderAlignment = headerAlignment;
        }
        #endregion
    }
}
