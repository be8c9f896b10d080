/*
 * Defines a dashboard progress element that is fed either by up to three meters (value, target and
 * series) or by manually entered text, and carries the sorting, filtering, styling, title and
 * interaction settings around them. Clone, SaveToJsonObject and LoadFromJsonObject handle the same
 * set of properties, so a new property usually needs handling in all three. The meter methods
 * convert data cells or other meters into the matching progress meter through
 * StiMeterHelper.Progress. GetMeters, RetrieveUsedDataNames, IsDefined and
 * GetManuallyEnteredDataTable all branch on DataMode. Most appearance setters call
 * InvokeRefreshControl with the property name only when the stored reference or value actually
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Help;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Dashboard.Components.Chart.Design;
using Stimulsoft.Dashboard.Components.Progress.Design;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Interactions.Design;
using Stimulsoft.Base.Meters;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using Stimulsoft.Dashboard.Components.Helpers;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Base.Drawing.Design;
using System.Drawing.Design;
using Stimulsoft.Report;

namespace Stimulsoft.Dashboard.Components.Progress
{
    /// <summary>
    /// The painter, designer and visualizer types are named here as assembly-qualified strings, so
    /// the compiler does not check them; renaming or moving one of those types means editing the
    /// matching string here.
    /// </summary>
    [
    StiServiceBitmap(typeof(StiElement), "Stimulsoft.Dashboard.Images.Toolbox.StiProgress.png"),
    StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiProgressElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a"),
    StiWpfPainter("Stimulsoft.Dashboard.Drawing.Wpf.Painters.StiProgressElementWpfPainter, Stimulsoft.Dashboard.Drawing.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a"),
    StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiProgressElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a"),
    StiWpfDesigner("Stimulsoft.Dashboard.WpfDesign.Designers.StiProgressElementWpfDesigner, Stimulsoft.Dashboard.WpfDesign, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a"),
    StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiProgressElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a"),
    StiWpfVisualizer("Stimulsoft.Dashboard.Viewer.Wpf.Visualizers.StiProgressElementWpfVisualizer, Stimulsoft.Dashboard.Viewer.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a"),
    StiContextTool(typeof(IStiComponentDesigner)),
    StiContextTool(typeof(IStiTitleElement))
    ]
    public class StiProgressElement : StiElement,
        IStiTextFormat,
        IStiProgressElement,
        IStiElement,
        IStiReportComponent,
        IStiAppComponent,
        IStiAppCell,
        IStiQueryObject,
        IStiRetrieval,
        IStiUserSorts,
        IStiDashboardElementStyle,
        IStiTransformActions,
        IStiTransformFilters,
        IStiTransformSorts,
        IStiDataTopN,
        IStiDataTransformationElement,
        IStiGroupElement,
        IStiCrossFiltering,
        IStiDataFilters,
        IStiConvertibleElement,
        IStiManuallyEnteredData,
        IStiSimpleShadow,
        IStiCornerRadius,
        IStiTitleElement,
        IStiFont,
        IStiForeColor,
        IStiElementLayout,
        IStiElementInteraction,
        IStiGlobalizationProvider,
        IStiSeriesColors,
        IStiAllowSortByVariation,
        IStiShowBlanks
    {

        #region IStiCloneable
        // Starts from the base clone and then replaces each reference-typed member with its own
        // copy, so the clone can be edited without changing this element. The rule lists, TopN,
        // TextFormat, ProgressConditions and Font are dereferenced without a null check, so they
        // must be non-null when Clone is called.
        public override object Clone(bool cloneProperties)
        {
            var progress = base.Clone(cloneProperties) as StiProgressElement;

            // The three meters use ?. so an unbound meter stays null on the clone instead of
            // throwing.
            progress.Value = this.Value?.Clone() as StiValueProgressMeter;
            progress.Target = this.Target?.Clone() as StiTargetProgressMeter;
            progress.Series = this.Series?.Clone() as StiSeriesProgressMeter;

            // Each rule is cloned into a new list, so adding or removing filters, sorts or actions
            // on the clone leaves this element's lists untouched.
            progress.UserSorts = this.UserSorts.Select(c => c.Clone() as StiDataSortRule).ToList();
            progress.TransformActions = this.TransformActions.Select(c => c.Clone() as StiDataActionRule).ToList();
            progress.TransformFilters = this.TransformFilters.Select(c => c.Clone() as StiDataFilterRule).ToList();
            progress.TransformSorts = this.TransformSorts.Select(c => c.Clone() as StiDataSortRule).ToList();
            progress.DataFilters = this.DataFilters.Select(c => c.Clone() as StiDataFilterRule).ToList();

            progress.TopN = this.TopN.Clone() as StiDataTopN;

            progress.ProgressConditions = this.ProgressConditions.Select(c => c.Clone() as StiProgressElementCondition).ToList();

            // Only an interaction that implements ICloneable is copied; any other implementation,
            // or a clone that is not a StiDashboardInteraction, leaves the clone's
            // DashboardInteraction null.
            progress.DashboardInteraction = (this.DashboardInteraction as ICloneable)?.Clone() as StiDashboardInteraction;
            progress.TextFormat = this.TextFormat.Clone() as StiFormatService;

            // Only a StiTitle is copied; any other IStiTitle implementation gives the clone a null
            // Title.
            progress.Title = (this.Title as StiTitle)?.Clone() as StiTitle;

            // Array.Clone makes a shallow copy, but Color is a struct, so the copied colours are
            // fully independent.
            progress.SeriesColors = this.SeriesColors?.Clone() as Color[];
            progress.Shadow = (Stimulsoft.Base.Drawing.StiSimpleShadow)this.Shadow?.Clone();
            progress.CornerRadius = this.CornerRadius?.Clone() as StiCornerRadius;
            progress.Font = this.Font.Clone() as System.Drawing.Font;

            return progress;
        }
        #endregion

        #region IStiJsonReportObjectV2
        // The base object is written first and the element's own properties are added to it. For
        // several properties the third argument is the default declared on the matching property
        // (Transparent, Default, UsingDataFields, Office2013, true, Percentage), so each default
        // here must be kept in step with its attribute and initializer.
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            // Data
            jObject.AddPropertyJObject(nameof(UserSorts), UserSorts.JObjectCollection(mode));
            jObject.AddPropertyJObject(nameof(TransformActions), TransformActions.JObjectCollection(mode));
            jObject.AddPropertyJObject(nameof(TransformFilters), TransformFilters.JObjectCollection(mode));
            jObject.AddPropertyJObject(nameof(TransformSorts), TransformSorts.JObjectCollection(mode));
            // Unlike the other rule lists, DataFilters is written with checkDefaultValues set to
            // true.
            jObject.AddPropertyJObject(nameof(DataFilters), DataFilters.JObjectCollection(mode: mode, checkDefaultValues: true));

            // Interaction
            if (DashboardInteraction is StiProgressDashboardInteraction interaction)
                jObject.AddPropertyJObject(nameof(DashboardInteraction), interaction.SaveToJsonObject(mode));

            if (TopN != null)
                jObject.AddPropertyJObject(nameof(TopN), TopN.SaveToJsonObject(mode));

            // The general format is the initial value of TextFormat, so it is omitted. This
            // matches ShouldSerializeTextFormat, except that a null format is skipped here.
            if (!(TextFormat is StiGeneralFormatService) && TextFormat != null)
                jObject.AddPropertyJObject(nameof(TextFormat), TextFormat.SaveToJsonObject(mode));

            if (Value != null)
                jObject.AddPropertyJObject(nameof(Value), Value.SaveToJsonObject(mode));

            if (Target != null)
                jObject.AddPropertyJObject(nameof(Target), Target.SaveToJsonObject(mode));

            if (Series != null)
                jObject.AddPropertyJObject(nameof(Series), Series.SaveToJsonObject(mode));

            // The cast assumes Title is a StiTitle, which is what the property initializer, Clone
            // and LoadFromJsonObject create.
            if (Title != null)
                jObject.AddPropertyJObject(nameof(Title), (Title as StiTitle).SaveToJsonObject(mode));

            jObject.AddPropertyColor(nameof(ForeColor), ForeColor, Color.Transparent);
            jObject.AddPropertyFontArial13(nameof(Font), Font);
            jObject.AddPropertyArrayColor(nameof(SeriesColors), SeriesColors);
            jObject.AddPropertyEnum(nameof(Mode), Mode, StiProgressElementMode.Default);
            jObject.AddPropertyEnum(nameof(DataMode), DataMode, StiDataMode.UsingDataFields);
            jObject.AddPropertyStringNullOrEmpty(nameof(ManuallyEnteredData), ManuallyEnteredData);
            jObject.AddPropertyEnum(nameof(Style), Style, StiElementStyleIdent.Office2013);
            jObject.AddPropertyStringNullOrEmpty(nameof(CustomStyleName), CustomStyleName);
            jObject.AddPropertyStringNullOrEmpty(nameof(Group), Group);
            jObject.AddPropertyBool(nameof(CrossFiltering), CrossFiltering, true);
            jObject.AddPropertyBool(nameof(ColorEach), ColorEach, true);
            jObject.AddPropertyJObject(nameof(ProgressConditions), ProgressConditions.JObjectCollection(mode));
            jObject.AddPropertyCornerRadius(nameof(CornerRadius), CornerRadius);
            jObject.AddPropertyShadow(nameof(Shadow), Shadow);
            jObject.AddPropertyBool(nameof(ShowBlanks), ShowBlanks);
            jObject.AddPropertyEnum(nameof(ValueType), ValueType, StiProgressValueType.Percentage);
            // ClickEvent is written without a default check, unlike most properties above.
            jObject.AddPropertyJObject(nameof(ClickEvent), ClickEvent.SaveToJsonObject(mode));
            return jObject;
        }

        // The base state is loaded first. After that, each JSON property is matched by name;
        // unknown names are ignored, and properties that are missing keep their current values.
        // The rule lists and ProgressConditions are filled with AddRange, so loading into an
        // element whose lists already hold rules appends to them rather than replacing them.
        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var jProperty in jObject.Properties())
            {
                switch (jProperty.Name)
                {
                    case nameof(DashboardInteraction):
                        // The loaded interaction is cast with as, so an interaction of another
                        // type sets DashboardInteraction to null and replaces the one the
                        // constructor created.
                        DashboardInteraction = Interactions.Design.StiDashboardInteractionLoader.LoadInteractionFromJsonObject((JObject)jProperty.Value) as StiProgressDashboardInteraction;
                        break;

                    #region Data
                    case nameof(UserSorts):
                        // Each collection is stored as a JObject whose property values are the
                        // individual rules; the property names themselves are not used.
                        UserSorts.AddRange(((JObject)jProperty.Value).Properties().Select(p => StiDataSortRule.LoadFromJson((JObject)p.Value)));
                        break;

                    case nameof(ColorEach):
                        this.ColorEach = StiJsonReportObjectHelper.DeserializeBool(jProperty);
                        break;

                    case nameof(TopN):
                        TopN = StiDataTopN.CreateFromJsonObject((JObject)jProperty.Value);
                        break;

                    case nameof(TransformActions):
                        TransformActions.AddRange(((JObject)jProperty.Value).Properties().Select(p => StiDataActionRule.LoadFromJson((JObject)p.Value)));
                        break;

                    case nameof(TransformFilters):
                        TransformFilters.AddRange(((JObject)jProperty.Value).Properties().Select(p => StiDataFilterRule.LoadFromJson((JObject)p.Value)));
                        break;

                    case nameof(TransformSorts):
                        TransformSorts.AddRange(((JObject)jProperty.Value).Properties().Select(p => StiDataSortRule.LoadFromJson((JObject)p.Value)));
                        break;

                    case nameof(DataFilters):
                        DataFilters.AddRange(((JObject)jProperty.Value).Properties().Select(p => StiDataFilterRule.LoadFromJson((JObject)p.Value)));
                        break;
                    #endregion Data

                    case nameof(Title):
                        Title = StiTitle.CreateFromJsonObject((JObject)jProperty.Value);
                        break;

                    case nameof(Layout):
                        // The layout is rebuilt with this element as its owner, as the constructor
                        // does.
                        Layout = StiElementLayout.CreateFromJsonObject((JObject)jProperty.Value, this);
                        break;

                    case nameof(TextFormat):
                        TextFormat = StiFormatService.CreateFromJsonObject((JObject)jProperty.Value);
                        break;

                    case nameof(Value):
                        // The generic meter loader can return any meter type; a mismatched type
                        // becomes null through the as cast and leaves the element without a value
                        // meter.
                        Value = StiMeterLoader.LoadFromJson((JObject)jProperty.Value) as StiValueProgressMeter;
                        break;

                    case nameof(Target):
                        Target = StiMeterLoader.LoadFromJson((JObject)jProperty.Value) as StiTargetProgressMeter;
                        break;

                    case nameof(Series):
                        Series = StiMeterLoader.LoadFromJson((JObject)jProperty.Value) as StiSeriesProgressMeter;
                        break;

                    case nameof(Mode):
                        Mode = StiJsonReportObjectHelper.DeserializeEnum<StiProgressElementMode>(jProperty);
                        break;

                    case nameof(DataMode):
                        DataMode = StiJsonReportObjectHelper.DeserializeEnum<StiDataMode>(jProperty);
                        break;

                    case nameof(ManuallyEnteredData):
                        ManuallyEnteredData = StiJsonReportObjectHelper.DeserializeString(jProperty);
                        break;

                    // Style and CustomStyleName change each other through their setters, so their
                    // order in the JSON matters. The save method writes Style before
                    // CustomStyleName, so a stored custom name wins and leaves Style at Custom.
                    case nameof(Style):
                        Style = StiJsonReportObjectHelper.DeserializeEnum<StiElementStyleIdent>(jProperty);
                        break;

                    case nameof(Group):
                        Group = StiJsonReportObjectHelper.DeserializeString(jProperty);
                        break;

                    case nameof(CrossFiltering):
                        this.CrossFiltering = StiJsonReportObjectHelper.DeserializeBool(jProperty);
                        break;

                    case nameof(CustomStyleName):
                        CustomStyleName = StiJsonReportObjectHelper.DeserializeString(jProperty);
                        break;

                    case nameof(ForeColor):
                        ForeColor = StiJsonReportObjectHelper.DeserializeColor(jProperty);
                        break;

                    case nameof(Font):
                        Font = StiJsonReportObjectHelper.DeserializeFont(jProperty, this.Font);
                        break;

                    case nameof(SeriesColors):
                        SeriesColors = StiJsonReportObjectHelper.DeserializeArrayColor(jProperty);
                        break;

                    case nameof(ProgressConditions):
                        // Conditions are appended in JSON order, and that order becomes their
                        // order in ProgressConditions.
                        ProgressConditions.AddRange(((JObject)jProperty.Value).Properties().Select(p => StiProgressElementCondition.LoadFromJson((JObject)p.Value)));
                        break;

                    case nameof(Shadow):
                        Shadow = StiJsonReportObjectHelper.DeserializeSimpleShadow(jProperty);
                        break;

                    case nameof(CornerRadius):
                        CornerRadius = StiJsonReportObjectHelper.DeserializeCornerRadius(jProperty);
                        break;

                    case nameof(ShowBlanks):
                        ShowBlanks = StiJsonReportObjectHelper.DeserializeBool(jProperty);
                        break;

                    case nameof(ValueType):
                        ValueType = StiJsonReportObjectHelper.DeserializeEnum<StiProgressValueType>(jProperty);
                        break;
                }
            }
        }
        #endregion

        #region ctor 
        // An element created without a rectangle starts with an empty one.
        public StiProgressElement()
            : this(RectangleD.Empty)
        {
        }

        // Property initializers have already run at this point, so Title is a fresh StiTitle and
        // can take the localized component name as its text. DashboardInteraction and Layout have
        // no initializers, which is why they are created here.
        public StiProgressElement(RectangleD rect)
            : base(rect)
        {
            this.Title.Text = this.LocalizedName;
            this.DashboardInteraction = new StiProgressDashboardInteraction();
            this.Layout = new StiElementLayout(this);
        }
        #endregion ctor 
                
        #region Methods
        // A null cell clears the value binding. Any other cell is turned into a
        // StiValueProgressMeter by the helper, which replaces any existing Value.
        public void AddValue(IStiAppDataCell cell)
        {
            this.Value = cell != null ? StiMeterHelper.Progress.GetValue(cell) : null;
        }

        // The argument is passed through `as StiMeter` without a null check, so an IStiMeter that
        // is not a StiMeter reaches the helper as null.
        public void AddValue(IStiMeter meter)
        {
            this.Value = StiMeterHelper.Progress.GetValue(meter as StiMeter);
        }

        public void RemoveValue()
        {
            this.Value = null;
        }

        // Returns the stored meter itself, not a copy, so changes made through the result affect
        // this element.
        public IStiMeter GetValue()
        {
            return this.Value;
        }

        // Converts a meter into a progress value meter without storing it; a null argument returns
        // null before the helper is called.
        public IStiMeter GetValue(IStiMeter meter)
        {
            if (meter == null) return null;
            return StiMeterHelper.Progress.GetValue(meter as StiMeter);
        }

        // Replaces any existing Value with a new meter that uses the "Sum()" expression.
        public void CreateNewValue()
        {
            this.Value = new StiValueProgressMeter
            {
                Expression = "Sum()"
            };
        }

        // Works like AddValue(cell), but produces a StiTargetProgressMeter stored in Target; a
        // null cell clears it.
        public void AddTarget(IStiAppDataCell cell)
        {
            this.Target = cell != null ? StiMeterHelper.Progress.GetTarget(cell) : null;
        }

        // Like AddValue(meter), a non-StiMeter argument reaches the helper as null.
        public void AddTarget(IStiMeter meter)
        {
            this.Target = StiMeterHelper.Progress.GetTarget(meter as StiMeter);
        }

        public void RemoveTarget()
        {
            this.Target = null;
        }

        public IStiMeter GetTarget()
        {
            return this.Target;
        }

        // Converts without storing, and returns null for a null meter.
        public IStiMeter GetTarget(IStiMeter meter)
        {
            if (meter == null) return null;
            return StiMeterHelper.Progress.GetTarget(meter as StiMeter);
        }

        // Replaces any existing Target with a new meter that uses the "Sum()" expression, like
        // CreateNewValue.
        public void CreateNewTarget()
        {
            this.Target = new StiTargetProgressMeter
            {
                Expression = "Sum()"
            };
        }

        // A null cell clears Series; otherwise the helper builds a StiSeriesProgressMeter from the
        // cell.
        public void AddSeries(IStiAppDataCell cell)
        {
            this.Series = cell != null ? StiMeterHelper.Progress.GetSeries(cell) : null;
        }

        public void AddSeries(IStiMeter meter)
        {
            this.Series = StiMeterHelper.Progress.GetSeries(meter as StiMeter);
        }

        public void RemoveSeries()
        {
            this.Series = null;
        }

        public IStiMeter GetSeries()
        {
            return this.Series;
        }

        // Converts without storing, and returns null for a null meter.
        public IStiMeter GetSeries(IStiMeter meter)
        {
            if (meter == null) return null;
            return StiMeterHelper.Progress.GetSeries(meter as StiMeter);
        }

        // Unlike the value and target meters, a new series meter is created without an expression.
        public void CreateNewSeries()
        {
            this.Series = new StiSeriesProgressMeter();
        }
        #endregion

        #region IStiValuable
        // Selects the data source. UsingDataFields makes the meters count, and
        // ManuallyEnteringData makes ManuallyEnteredData count instead. The meters are kept but
        // ignored while manual mode is active.
        [StiSerializable]
        [DefaultValue(StiDataMode.UsingDataFields)]
        [Browsable(false)]
        [TypeConverter(typeof(StiEnumConverter))]
        public StiDataMode DataMode { get; set; } = StiDataMode.UsingDataFields;


        // Raw text that is read only by GetManuallyEnteredDataTable, and only in manual mode; it
        // is null until something sets it.
        [StiSerializable]
        [DefaultValue(null)]
        [Browsable(false)]
        public string ManuallyEnteredData { get; set; }

        // Returns null in field-bound mode even if ManuallyEnteredData holds text, so callers must
        // check the mode or the result.
        public StiDataTable GetManuallyEnteredDataTable()
        {
            if (this.DataMode != StiDataMode.ManuallyEnteringData)
                return null;

            return StiManuallyEnteredDataParser.GetProgressDataTable(this.ManuallyEnteredData, this);
        }
        #endregion

        #region IStiConvertibleElement
        // Copies meters from another element. Value takes the first value meter, or else the first
        // measure meter. Target takes the first target meter. Series takes the first series meter,
        // or else the first dimension meter. For example, a source with one dimension and two
        // measures gives Value from the first measure and Series from the dimension, and leaves
        // Target as it was. The element argument must be non-null, but a null meter list is
        // tolerated.
        public void ConvertFrom(IStiElement element)
        {
            var meters = element.FetchAllMeters();

            var valueMeter = (meters?.FirstOrDefault(m => m is IStiValueMeter) ?? meters?.FirstOrDefault(m => m is IStiMeasureMeter)) as StiMeter;
            if (valueMeter != null)
            {
                this.Value = this.Value ?? new StiValueProgressMeter();
                // Settings move through the source meter's JSON form, not by reference, so this
                // element never shares meter objects with the source. An existing Value is reused
                // and loaded into.
                this.Value.LoadFromJsonObject(valueMeter.SaveToJsonObject(StiJsonSaveMode.Report));
            }

            var targetMeter = meters?.FirstOrDefault(m => m is IStiTargetMeter) as StiMeter;
            if (targetMeter != null)
            {
                this.Target = this.Target ?? new StiTargetProgressMeter();
                this.Target.LoadFromJsonObject(targetMeter.SaveToJsonObject(StiJsonSaveMode.Report));
            }

            var seriesMeter = (meters?.FirstOrDefault(m => m is IStiSeriesMeter) ?? meters?.FirstOrDefault(m => m is IStiDimensionMeter)) as StiMeter;
            if (seriesMeter != null)
            {
                this.Series = this.Series ?? new StiSeriesProgressMeter();
                this.Series.LoadFromJsonObject(seriesMeter.SaveToJsonObject(StiJsonSaveMode.Report));
            }

            // After conversion, the element is guaranteed to have an interaction object, in case
            // the element never had one or a load set it to null.
            if (this.DashboardInteraction == null)
            {
                this.DashboardInteraction = new StiProgressDashboardInteraction();
            }
        }
        #endregion

        #region IStiTextFormat
        // Follows the ShouldSerialize naming pattern that component-model serializers discover by
        // reflection, which is why it can be private. It treats the general format as the default
        // and a null format as worth writing.
        private bool ShouldSerializeTextFormat()
        {
            return this.TextFormat == null || !(this.TextFormat is StiGeneralFormatService);
        }

        /// <summary>
        /// Gets or sets parameters of formating the data in the current component.
        /// </summary>                
        [StiSerializable(
            StiSerializationVisibility.Class,
            StiSerializeTypes.SerializeToCode |
            StiSerializeTypes.SerializeToDesigner |
            StiSerializeTypes.SerializeToSaveLoad |
            StiSerializeTypes.SerializeToDocument)]
        [Editor(
            "Stimulsoft.Report.Components.TextFormats.Design.StiTextFormatEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a",
            typeof(System.Drawing.Design.UITypeEditor))]
        [StiWpfEditor(StiWpfEditorType.TextFormat)]
        [StiCategory("Behavior")]
        [StiOrder(480)]
        [StiPropertyLevel(StiLevel.Standard)]
        public StiFormatService TextFormat { get; set; } = new StiGeneralFormatService();
        #endregion

        #region IStiFont
        /// <summary>
        /// Gets or sets a font of the text in the component.
        /// </summary>                
        [StiSerializable]
        [TypeConverter(typeof(StiExpressionFontConverter))]
        [Editor(
            "Stimulsoft.Report.Design.Components.StiFontEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a",
            typeof(System.Drawing.Design.UITypeEditor))]
        [StiCategory("Appearance")]
        [StiOrder(180)]
        [Description("The font used to display text in the component.")]
        public System.Drawing.Font Font
        {
            get
            {
                return font;
            }
            set
            {
                // The comparison is by reference, so assigning a new Font with identical settings
                // still triggers a refresh.
                if (font != value)
                {
                    font = value;
                    InvokeRefreshControl("Font");
                }
            }
        }
        // The Arial 13 default must match both ShouldSerializeFont and the Arial-13 save helper
        // used in SaveToJsonObject.
        System.Drawing.Font font = new System.Drawing.Font("Arial", 13);

        private bool ShouldSerializeFont()
        {
            // Any difference in name, point size or style counts as non-default. For example,
            // Arial 13 Bold returns true because only the style differs. The Font(string, float)
            // constructor uses points, so the default reports SizeInPoints 13.
            return this.Font == null || this.Font.Name != "Arial" || this.Font.SizeInPoints != 13 || this.Font.Style != FontStyle.Regular;
        }
        #endregion

        #region IStiForeColor
        /// <summary>
        /// Gets or sets the foreground color of the component, which is used to render text.
        /// </summary>        
        [StiSerializable]
        [TypeConverter(typeof(StiExpressionStyleColorConverter))]
        [Editor(
            "Stimulsoft.Base.Drawing.Design.StiExpressionStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a",
            typeof(System.Drawing.Design.UITypeEditor))]
        [StiCategory("Appearance")]
        [StiOrder(210)]
        [DefaultValue(typeof(Color), "Transparent")]
        [Description("The foreground color of this component, which is used to display text.")]
        [StiExpressionAllowed]
        public Color ForeColor
        {
            get
            {
                return this.foreColor;
            }
            set
            {
                // Color is a struct, so this compares values, and reassigning the same colour does
                // not trigger a refresh.
                if (this.foreColor != value)
                {
                    this.foreColor = value;
                    this.InvokeRefreshControl("ForeColor");
                }
            }
        }
        Color foreColor = Color.Transparent;

        // Transparent is the default, matching the DefaultValue attribute and the default passed
        // to the colour save helper.
        private bool ShouldSerializeForeColor()
        {
            return this.ForeColor != Color.Transparent;
        }
        #endregion

        #region IStiTitleElement
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Behavior")]
        [StiOrder(490)]
        [TypeConverter(typeof(StiTitleConverter))]
        public IStiTitle Title { get; set; } = new StiTitle();
        #endregion

        #region IStiElement
        [Browsable(false)]
        public StiElementLayout Layout { get; set; }

        // Returns the same list GetMeters builds, so neither method reports meters in manual mode.
        public override List<IStiMeter> FetchAllMeters()
        {
            return this.GetMeters();
        }

        // Builds a new list each call in the fixed order Value, Target, Series and skips unset
        // meters. For example, with Value and Series set and Target null, the result is [Value,
        // Series]. In manual mode the list is empty even if meters are still assigned.
        public override List<IStiMeter> GetMeters()
        {
            var list = new List<IStiMeter>();

            if (this.DataMode == StiDataMode.UsingDataFields)
            {
                if (this.Value != null)
                    list.Add(this.Value);

                if (this.Target != null)
                    list.Add(this.Target);

                if (this.Series != null)
                    list.Add(this.Series);
            }

            return list;
        }

        // The array can contain nulls for unset meters and is passed to the helper as is. In
        // manual mode the method returns null rather than an empty list.
        public override List<string> RetrieveUsedDataNames()
        {
            if (this.DataMode == StiDataMode.UsingDataFields)
                return StiUsedDataHelper.GetMany(new IStiMeter[] { Value, Target, Series });

            return null;
        }
        #endregion

        #region IStiVisible
        [Browsable(false)]
        public override bool IsDefined
        {
            // Manual mode alone makes the element count as defined, even when ManuallyEnteredData
            // is null or empty.
            get
            {
                return this.Value != null || this.Target != null || this.Series != null || DataMode == StiDataMode.ManuallyEnteringData;
            }
        }
        #endregion

        #region IStiDataSorts
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiDataSortRule> UserSorts
        {
            get
            {
                return userSorts;
            }
            // Only replacing the list triggers a refresh; adding or removing rules in the existing
            // list does not.
            set
            {
                if (userSorts != value)
                {
                    userSorts = value;
                    InvokeRefreshControl("UserSorts");
                }
            }
        }

        List<StiDataSortRule> userSorts = new List<StiDataSortRule>();
        #endregion

        #region IStiDataTransformationElement
        private bool ShouldSerializeTopN()
        {
            // A null TopN counts as worth serializing, as does any TopN whose settings differ from
            // the default.
            return this.TopN == null || !this.TopN.IsDefault;
        }

        // Returns true if any of the three transformation lists is null or holds at least one
        // rule.
        private bool ShouldSerializeDataTransformation()
        {
            return this.TransformActions == null || this.TransformActions.Any() ||
                this.TransformFilters == null || this.TransformFilters.Any() ||
                this.TransformSorts == null || this.TransformSorts.Any();
        }

        /// <summary>
        /// Returns true if this action is set in default value.
        /// </summary>
        public bool IsDefaultDataTransformation()
        {
            // True only when all three transformation lists exist and are empty.
            return !ShouldSerializeDataTransformation();
        }

        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiDataTopN TopN { get; set; } = new StiDataTopN();

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiDataActionRule> TransformActions { get; set; } = new List<StiDataActionRule>();

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public virtual List<StiDataFilterRule> TransformFilters { get; set; } = new List<StiDataFilterRule>();

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiDataSortRule> TransformSorts { get; set; } = new List<StiDataSortRule>();

        // The property holds a bare object and has no StiSerializable attribute, so nothing is
        // saved through it. The transformation settings themselves live in TopN and the three
        // Transform lists.
        [Editor(
            "Stimulsoft.Report.Components.Design.StiDataTransformationEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a",
            typeof(UITypeEditor))]
        [StiCategory("Progress")]
        [TypeConverter(typeof(StiDataTransformationConverter))]
        [StiOrder(103)]
        [StiPropertyLevel(StiLevel.Standard)]
        public object DataTransformation { get; set; } = new object();
        #endregion

        #region IStiDataFilters
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public virtual List<StiDataFilterRule> DataFilters
        {
            get
            {
                return dataFilters;
            }
            // As with UserSorts, only replacing the list triggers a refresh; editing it in place
            // does not.
            set
            {
                if (dataFilters != value)
                {
                    dataFilters = value;
                    InvokeRefreshControl("DataFilters");
                }
            }
        }
        List<StiDataFilterRule> dataFilters = new List<StiDataFilterRule>();
        #endregion

        #region IStiDashboardElementStyle
        /// <summary>
        /// Gets or sets a style of the component drawing.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiElementStyleIdent.Office2013)]
        [TypeConverter(typeof(Components.Design.StiElementStyleConverter))]
        [Editor(
            "Stimulsoft.Dashboard.Design.Components.StiElementStyleEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a",
            typeof(System.Drawing.Design.UITypeEditor))]
        [StiCategory("Appearance")]
        [Description("Specifies the visual style used to draw this component.")]
        [StiOrder(280)]
        [StiPropertyLevel(StiLevel.Basic)]
        public StiElementStyleIdent Style
        {
            get
            {
                return style;
            }
            // Choosing any style other than Custom clears CustomStyleName through its setter. The
            // style field is assigned first, so the cleared name (empty, not blank-checked as a
            // custom name) does not switch the style back to Custom.
            set
            {
                if (style != value)
                {
                    style = value;
                    if (value != StiElementStyleIdent.Custom)
                        CustomStyleName = string.Empty;

                    InvokeRefreshControl("Style");
                }
            }
        }
        StiElementStyleIdent style = StiElementStyleIdent.Office2013;

        /// <summary>
        /// Gets or sets a custom style of the component drawing.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string CustomStyleName
        {
            get
            {
                return customStyleName;
            }
            // A non-blank name writes the style field directly rather than through the Style
            // setter. This avoids the Style setter clearing the name again and raises only the
            // "CustomStyleName" refresh. For example, setting "Brand" while Style is Office2013
            // leaves Style at Custom. Setting an empty name leaves Style as it is.
            set
            {
                if (customStyleName != value)
                {
                    customStyleName = value;
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        style = StiElementStyleIdent.Custom;
                    }
                    InvokeRefreshControl("CustomStyleName");
                }
            }
        }
        string customStyleName = string.Empty;
        #endregion

        #region IStiGlobalizationProvider
        // Only the title text can be localized; any other property name is silently ignored here,
        // whereas GetString throws for it.
        void IStiGlobalizationProvider.SetString(string propertyName, string value)
        {
            if (propertyName == "Title.Text")
                this.Title.Text = value;
        }

        string IStiGlobalizationProvider.GetString(string propertyName)
        {
            if (propertyName == "Title.Text")
                return this.Title.Text;

            throw new ArgumentException("Property with name " + propertyName);
        }

        // The returned names must match the key accepted by SetString and GetString.
        string[] IStiGlobalizationProvider.GetAllStrings()
        {
            return new string[]
            {
                "Title.Text"
            };
        }
        #endregion

        #region IStiSeriesColors
        [StiCategory("Appearance")]
        [StiSerializable]
        [Description("Gets or sets a list of colors which will be used for drawing series.")]
        [TypeConverter(typeof(StiColorsConverter))]
        [Editor(
            "Stimulsoft.Report.Design.Components.StiElementColorsCollectionEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a",
            typeof(System.Drawing.Design.UITypeEditor))]
        [StiOrder(265)]
        public Color[] SeriesColors { get; set; } = new Color[0];

        private bool ShouldSerializeSeriesColors()
        {
            // Null and non-empty arrays are serialized; only the empty default is skipped.
            return this.SeriesColors == null || this.SeriesColors.Length != 0;
        }
        #endregion

        #region IStiDesigner
        // Adds the element font and the title font to the fonts the base type reports. Distinct
        // relies on StiFont equality to drop repeats, for example when the title uses the same
        // font as the element.
        public override List<StiFont> GetFonts()
        {
            var fonts = base.GetFonts();
            fonts.Add(new StiFont(this.Font));
            fonts.Add(new StiFont(((IStiFont)this.Title).Font));
            return fonts.Distinct().ToList();
        }
        #endregion

        #region IStiSimpleShadow
        /// <summary>
        /// Gets or sets a parameter of the simple shadow of the component.
        /// </summary>
        [StiSerializable]
        [Description("Shadow settings of the component.")]
        [StiCategory("Appearance")]
        [StiOrder(269)]
        [StiPropertyLevel(StiLevel.Standard)]
        public Stimulsoft.Base.Drawing.StiSimpleShadow Shadow
        {
            get
            {
                return this.shadow;
            }
            set
            {
                if (this.shadow != value)
                {
                    this.shadow = value;
                    this.InvokeRefreshControl("Shadow");
                }
            }
        }
        // A fresh shadow object is the default that ShouldSerializeShadow compares against through
        // IsDefault.
        private Stimulsoft.Base.Drawing.StiSimpleShadow shadow = new Stimulsoft.Base.Drawing.StiSimpleShadow();

        private bool ShouldSerializeShadow()
        {
            return this.Shadow == null || !this.Shadow.IsDefault;
        }
        #endregion

        #region IStiCornerRadius
        /// <summary>
        /// Gets or sets the radius of the corners of the component.
        /// </summary>
        [StiSerializable]
        [Description("Represents the value to which the corners are rounded (Top-Left, Top-Right, Bottom-Right, Bottom-Left).")]
        [StiCategory("Appearance")]
        [StiOrder(150)]
        [StiPropertyLevel(StiLevel.Standard)]
        public StiCornerRadius CornerRadius
        {
            get
            {
                return this.cornerRadius;
            }
            set
            {
                if (this.cornerRadius != value)
                {
                    this.cornerRadius = value;
                    this.InvokeRefreshControl("CornerRadius");
                }
            }
        }
        // Corners start with zero radius; ShouldSerializeCornerRadius skips any radius that
        // reports IsDefault.
        StiCornerRadius cornerRadius = new StiCornerRadius(0f);

        private bool ShouldSerializeCornerRadius()
        {
            return this.CornerRadius == null || !this.CornerRadius.IsDefault;
        }
        #endregion

        #region IStiProgressElement
        [StiSerializable]
        [StiCategory("Behavior")]
        [DefaultValue(false)]
        [StiOrder(445)]
        [StiPropertyLevel(StiLevel.Standard)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor(
            "Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a",
            typeof(UITypeEditor))]
        public bool ShowBlanks { get; set; } = false;
        #endregion

        #region IStiDashboardElement
        public override int ToolboxPosition => 307;

        public override string LocalizedName
        {
            get
            {
                return StiLocalization.Get("Components", "StiProgress");
            }
        }

        // A newly placed element gets a 160 by 160 area.
        [Browsable(false)]
        public override RectangleD DefaultClientRectangle
        {
            get
            {
                return new RectangleD(0, 0, 160, 160);
            }
        }

        public override string HelpUrl => StiHelpProvider.Dashboard.Progress;
        #endregion

        #region IStiDashboardInteraction
        private bool ShouldSerializeConditions()
        {
            // Worth serializing when ProgressConditions is null or has at least one entry.
            return ProgressConditions == null || ProgressConditions.Count > 0;
        }

        // Re-exposes the base conditions only to attach the progress-specific editor, converter
        // and ordering; the getter and setter forward to the base unchanged. RefreshProperties.All
        // makes a property grid re-read every property after an edit.
        [StiCategory("Appearance")]
        [Editor(
            "Stimulsoft.Dashboard.Design.Components.StiProgressConditionsEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a",
            typeof(UITypeEditor))]
        [StiSerializable(StiSerializationVisibility.List)]
        [TypeConverter(typeof(StiProgressConditionConverter))]
        [RefreshProperties(RefreshProperties.All)]
        [StiOrder(141)]
        [StiPropertyLevel(StiLevel.Standard)]
        [Browsable(true)]
        public override StiConditionsCollection Conditions
        {
            get
            {
                return base.Conditions;
            }
            set
            {
                base.Conditions = value;
            }
        }
        #endregion

        #region IStiInteraction
        /// <summary>
        /// Gets or sets parameters of the interaction with a component.
        /// </summary>                
        [StiSerializable(StiSerializationVisibility.Class)]
        [Editor(
            "Stimulsoft.Report.Components.Design.StiElementInteractionEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a",
            typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(StiDashboardInteractionConverter))]
        [StiCategory("Behavior")]
        [StiOrder(205)]
        [StiPropertyLevel(StiLevel.Standard)]
        [Browsable(true)]
        public override StiInteraction Interaction
        {
            get
            {
                return base.Interaction;
            }
            set
            {
                base.Interaction = value;
            }
        }

        // The decision is based on DashboardInteraction, not on the Interaction value itself, and
        // requires a non-null interaction to implement IStiDefault.
        private bool ShouldSerializeInteraction()
        {
            return DashboardInteraction == null || !((IStiDefault)DashboardInteraction).IsDefault;
        }
        #endregion

        #region IStiProgress
        // A null meter means that role is unbound; Value, Target and Series are independent, and
        // any combination can be set.
        [StiSerializable(StiSerializationVisibility.Class)]
        [DefaultValue(null)]
        [Browsable(false)]
        public StiValueProgressMeter Value { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [DefaultValue(null)]
        [Browsable(false)]
        public StiTargetProgressMeter Target { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [DefaultValue(null)]
        [Browsable(false)]
        public StiSeriesProgressMeter Series { get; set; }

        [StiSerializable]
        [StiCategory("Progress")]
        [DefaultValue("")]
        [StiOrder(104)]
        [StiPropertyLevel(StiLevel.Standard)]
        public string Group { get; set; } = "";

        // The initializer value must match the true default passed when saving in
        // SaveToJsonObject.
        [StiSerializable]
        [StiCategory("Progress")]
        [DefaultValue(true)]
        [StiOrder(102)]
        [StiPropertyLevel(StiLevel.Standard)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor(
            "Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a",
            typeof(UITypeEditor))]
        public bool CrossFiltering { get; set; } = true;

        // Like CrossFiltering, its true default must match the save call.
        [StiSerializable]
        [StiCategory("Progress")]
        [DefaultValue(true)]
        [StiOrder(101)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor(
            "Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a",
            typeof(UITypeEditor))]
        public bool ColorEach { get; set; } = true;

        // Unlike Conditions, this list is hidden from the property grid and is edited through
        // AddProgressCondition and ClearProgressConditions.
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        [TypeConverter(typeof(StiProgressConditionConverter))]
        public List<StiProgressElementCondition> ProgressConditions { get; set; } = new List<StiProgressElementCondition>();

        [DefaultValue(StiProgressElementMode.Default)]
        [StiSerializable]
        [Browsable(false)]
        [TypeConverter(typeof(StiEnumConverter))]
        public StiProgressElementMode Mode { get; set; } = StiProgressElementMode.Default;

        [StiSerializable]
        [DefaultValue(StiProgressValueType.Percentage)]
        [StiCategory("Progress")]
        [StiOrder(109)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor(
            "Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a",
            typeof(UITypeEditor))]
        public StiProgressValueType ValueType { get; set; } = StiProgressValueType.Percentage;

        // Percentage is the default, matching both the DefaultValue attribute and the save call.
        private bool ShouldSerializeValueType()
        {
            return this.ValueType != StiProgressValueType.Percentage;
        }

        // Reports a nested page only for drill-down interactions. It needs DrillDown as the click
        // action, a non-empty page key, and a report page whose Guid equals that key. In every
        // other case it returns null, not an empty list. Report must be set once those conditions
        // are met.
        public override List<StiPage> GetNestedPages()
        {
            if (this.DashboardInteraction == null || this.DashboardInteraction.OnClick != StiInteractionOnClick.DrillDown)
                return null;

            var pageKey = this.DashboardInteraction?.DrillDownPageKey;
            if (StiKeyHelper.IsEmptyKey(pageKey))
                return null;

            var page = this.Report.Pages.ToList().FirstOrDefault(p => p.Guid == pageKey);
            if (page == null)
                return null;

            return new List<StiPage> { page };
        }
        #endregion

        #region IStiDashboardInteraction
        /// <summary>
        /// Gets or sets parameters of the interaction with a dashboard.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        [TypeConverter(typeof(StiDashboardInteractionConverter))]
        public virtual IStiDashboardInteraction DashboardInteraction { get; set; }

        // Like ShouldSerializeInteraction, a null interaction counts as worth serializing, and a
        // non-null one must implement IStiDefault.
        private bool ShouldSerializeDashboardInteraction()
        {
            return DashboardInteraction == null || !((IStiDefault)DashboardInteraction).IsDefault;
        }
        #endregion

        #region IStiProgressElement
        // Always appends, with no check for an existing condition with the same settings, so
        // conditions are kept in the order they were added.
        public void AddProgressCondition(
            StiProgressFieldCondition field, 
            StiFilterCondition condition, 
            string value, 
            StiProgressConditionPermissions permissions,
            System.Drawing.Font font,
            Color textColor, 
            Color color, 
            Color trackColor)
        {
            this.ProgressConditions.Add(new StiProgressElementCondition(field, condition, value, permissions, font, textColor, color, trackColor));
        }

        // Returns a new list each call, so callers can change its membership without affecting the
        // element; the condition objects themselves are shared. A null ProgressConditions gives an
        // empty list.
        public List<IStiProgressElementCondition> FetchProgressConditions()
        {
            var list = new List<IStiProgressElementCondition>();
            if (this.ProgressConditions != null)
                list.AddRange(this.ProgressConditions);

            return list;
        }

        // Empties the existing list in place, so code holding a reference to ProgressConditions
        // sees it cleared.
        public void ClearProgressConditions()
        {
            this.ProgressConditions.Clear();
        }
        #endregion
    }
}
