/*
 * Defines a dashboard indicator element that holds up to three data meters (value, target and
 * series), the sort, filter, transform and top-N rules applied to its data, icon ranges and
 * conditions, and appearance settings. DataMode decides where data comes from: either the meters
 * bound to data fields or a manually entered text that GetManuallyEnteredDataTable parses.
 * GetMeters, RetrieveUsedDataNames and IsDefined all branch on that mode. SaveToJsonObject writes
 * keys that LoadFromJsonObject reads back by the same names, and Clone replaces the meters, rule
 * lists, formats, title, shadow, corner radius and font with copies. Most appearance setters call
 * InvokeRefreshControl when their value actually changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Stimulsoft.Base;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Services;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Dashboard;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Base.Drawing.Design;
using Font = System.Drawing.Font;

namespace Stimulsoft.Dashboard.Components.Indicator
{
    /// <summary>
    /// Binds the toolbox image, the context tools, and the GDI and WPF painters, designers and
    /// visualizers to this element; the last six are named by assembly-qualified type-name strings
    /// rather than by typeof.
    /// </summary>
    [
        StiServiceBitmap(typeof(StiElement), "Stimulsoft.Dashboard.Images.Toolbox.StiIndicator.png"),
        StiContextTool(typeof(IStiComponentDesigner)), StiContextTool(typeof(IStiTitleElement)),
        StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiIndicatorElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a"),
        StiWpfPainter("Stimulsoft.Dashboard.Drawing.Wpf.Painters.StiIndicatorElementWpfPainter, Stimulsoft.Dashboard.Drawing.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a"),
        StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiIndicatorElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a"),
        StiWpfDesigner("Stimulsoft.Dashboard.WpfDesign.Designers.StiIndicatorElementWpfDesigner, Stimulsoft.Dashboard.WpfDesign, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a"),
        StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiIndicatorElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a"),
        StiWpfVisualizer("Stimulsoft.Dashboard.Viewer.Wpf.Visualizers.StiIndicatorElementWpfVisualizer, Stimulsoft.Dashboard.Viewer.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")
    ]
    public class StiIndicatorElement : StiElement, IStiTextFormat, IStiIndicatorElement, IStiGlobalizationProvider
    {
        #region Methods
        // Starts from the base copy, then swaps each reference-valued property for its own copy,
        // so editing the clone's meters, rules, formats, title, conditions, shadow, corner radius
        // or font leaves this element unchanged; a null meter stays null through the ?. operator.
        public override object Clone(bool cloneProperties)
        {
            StiIndicatorElement clone = base.Clone(cloneProperties) as StiIndicatorElement;

            #region Meters
            clone.Value = Value?.Clone() as StiValueIndicatorMeter;
            clone.Target = Target?.Clone() as StiTargetIndicatorMeter;
            clone.Series = Series?.Clone() as StiSeriesIndicatorMeter;
            #endregion

            #region Filters & Sorts
            // Each rule list is rebuilt as a new List of cloned rules, so the clone never shares a
            // list instance with the original; an empty list gives an empty list.
            clone.UserSorts = UserSorts.Select(c => c.Clone() as StiDataSortRule).ToList();
            clone.TransformActions = TransformActions.Select(c => c.Clone() as StiDataActionRule).ToList();
            clone.TransformFilters = TransformFilters.Select(c => c.Clone() as StiDataFilterRule).ToList();
            clone.TransformSorts = TransformSorts.Select(c => c.Clone() as StiDataSortRule).ToList();
            clone.DataFilters = DataFilters.Select(c => c.Clone() as StiDataFilterRule).ToList();
            // TopN, TextFormat and TargetFormat are cloned without a null check; the field and
            // property initialisers give a newly built element non-null values for all three.
            clone.TopN = TopN.Clone() as StiDataTopN;
            #endregion

            clone.TextFormat = TextFormat.Clone() as StiFormatService;
            clone.TargetFormat = TargetFormat.Clone() as StiFormatService;

            // Title and DashboardInteraction are typed as interfaces, so they are cast to
            // ICloneable first; an object that does not implement it leaves the clone's property
            // null.
            clone.Title = (Title as ICloneable)?.Clone() as StiTitle;
            clone.DashboardInteraction = (DashboardInteraction as ICloneable)?.Clone() as StiDashboardInteraction;

            #region Collections
            clone.IndicatorConditions = IndicatorConditions.Select(c => c.Clone() as StiIndicatorElementCondition).ToList();
            #endregion

            clone.Shadow = Shadow?.Clone() as StiSimpleShadow;
            clone.CornerRadius = CornerRadius?.Clone() as StiCornerRadius;

            // Font.Clone gives the copy its own GDI+ font object, so disposing one element's font
            // does not affect the other.
            clone.Font = Font?.Clone() as Font;

            return clone;
        }

        // Adds this element's keys to the base JSON; the last argument of each AddProperty call is
        // the value a new element starts with (Dark style, CrossFiltering true, Left icon
        // alignment and so on), matching the initialisers.
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            JObject jObject = base.SaveToJsonObject(mode);

            #region Collections
            // Each rule collection becomes one JSON object whose property values are the rules;
            // LoadFromJsonObject reads those values back in document order and ignores the
            // property names.
            jObject.AddPropertyJObject("UserSorts", StiJsonReportObjectHelper.Serialize.JObjectCollection(UserSorts, mode));
            jObject.AddPropertyJObject("TransformActions", StiJsonReportObjectHelper.Serialize.JObjectCollection(TransformActions, mode));
            jObject.AddPropertyJObject("TransformFilters", StiJsonReportObjectHelper.Serialize.JObjectCollection(TransformFilters, mode));
            jObject.AddPropertyJObject("TransformSorts", StiJsonReportObjectHelper.Serialize.JObjectCollection(TransformSorts, mode));
            jObject.AddPropertyJObject("DataFilters", StiJsonReportObjectHelper.Serialize.JObjectCollection(DataFilters, mode));
            jObject.AddPropertyJObject("IconRanges", StiJsonReportObjectHelper.Serialize.JObjectCollection(IconRanges, mode));
            #endregion

            #region IStiDashboardInteraction
            // Only an interaction of the indicator type is written; any other
            // IStiDashboardInteraction implementation leaves the key out.
            var indicatorInteraction = DashboardInteraction as StiIndicatorDashboardInteraction;
            if (indicatorInteraction != null)
                jObject.AddPropertyJObject("DashboardInteraction", indicatorInteraction.SaveToJsonObject(mode));
            #endregion

            if (TopN != null)
                jObject.AddPropertyJObject("TopN", TopN.SaveToJsonObject(mode));

            // The general format is skipped because a new element already starts with
            // StiGeneralFormatService, so a missing TextFormat key loads back as the same format.
            if (!(TextFormat is StiGeneralFormatService) && TextFormat != null)
                jObject.AddPropertyJObject("TextFormat", TextFormat.SaveToJsonObject(mode));

            // The default for TargetFormat is the percentage format, so the general format is
            // written here as well; otherwise it would come back as percentage after loading.
            if (TargetFormat != null)
                jObject.AddPropertyJObject("TargetFormat", TargetFormat.SaveToJsonObject(mode));

            if (Value != null)
                jObject.AddPropertyJObject("Value", Value.SaveToJsonObject(mode));

            if (Target != null)
                jObject.AddPropertyJObject("Target", Target.SaveToJsonObject(mode));

            if (Series != null)
                jObject.AddPropertyJObject("Series", Series.SaveToJsonObject(mode));

            if (Title != null)
                jObject.AddPropertyJObject("Title", Title.SaveToJsonObject(mode));            

            // ForeColor and GlyphColor both start as Transparent, the default passed here,
            // matching their ShouldSerialize methods.
            jObject.AddPropertyColor("ForeColor", ForeColor, Color.Transparent);
            jObject.AddPropertyColor("GlyphColor", GlyphColor, Color.Transparent);
            jObject.AddPropertyFontArial13("Font", Font);

            jObject.AddPropertyEnum("DataMode", DataMode, StiDataMode.UsingDataFields);
            jObject.AddPropertyStringNullOrEmpty("ManuallyEnteredData", ManuallyEnteredData);
            jObject.AddPropertyEnum("Style", Style, StiElementStyleIdent.Dark);
            jObject.AddPropertyStringNullOrEmpty("Group", Group);
            jObject.AddPropertyBool("CrossFiltering", CrossFiltering, true);
            jObject.AddPropertyStringNullOrEmpty("CustomStyleName", CustomStyleName);

            jObject.AddPropertyEnum("Icon", Icon, StiFontIcons.ArrowUpFilled);
            jObject.AddPropertyEnum("IconSet", IconSet, StiFontIconSet.Rating);
            jObject.AddPropertyEnum("IconMode", IconMode, StiIndicatorIconMode.Ranges);
            jObject.AddPropertyEnum("IconRangeMode", IconRangeMode, StiIndicatorIconRangeMode.RelativePercent);
            // The custom icon bytes are stored as a Base64 string; the CustomIcon case in
            // LoadFromJsonObject turns that string back into bytes.
            if (CustomIcon != null)
                jObject.Add("CustomIcon", System.Convert.ToBase64String(CustomIcon));
            jObject.AddPropertyEnum("IconAlignment", IconAlignment, StiIconAlignment.Left);

            jObject.AddPropertyEnum("TargetMode", TargetMode, StiTargetMode.SameMeterAsInTheVisualElement);
            jObject.AddPropertyEnum("FontSizeMode", FontSizeMode, StiFontSizeMode.Auto);

            // IndicatorConditions use the same collection shape as the rule lists and are read
            // back with StiIndicatorElementCondition.LoadFromJson.
            jObject.AddPropertyJObject("IndicatorConditions", StiJsonReportObjectHelper.Serialize.JObjectCollection(IndicatorConditions, mode));

            jObject.AddPropertyCornerRadius("CornerRadius", CornerRadius);
            jObject.AddPropertyShadow("Shadow", Shadow);

            jObject.AddPropertyBool("ShowBlanks", ShowBlanks);

            jObject.AddPropertyEnum("ValueType", ValueType, StiIndicatorValueType.Value);

            jObject.AddPropertyJObject("ClickEvent", ClickEvent.SaveToJsonObject(mode));

            return jObject;
        }

        // Base properties load first; then each JSON property is handled by name, unknown names
        // are ignored, and absent keys keep their current values, which for a new element are the
        // initialisers. The collection cases call AddRange, so they append to the lists already
        // held; loading into a freshly built element yields exactly the saved items.
        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "DashboardInteraction":
                        // The loader's result is cast with as, so an interaction of any other type
                        // sets DashboardInteraction to null.
                        DashboardInteraction = Stimulsoft.Dashboard.Interactions.Design.StiDashboardInteractionLoader.LoadInteractionFromJsonObject(property.Value as JObject) as StiIndicatorDashboardInteraction;
                        break;

                    case "UserSorts":
                        // The hard JObject casts require the stored value to be a JSON object; any
                        // other token type throws InvalidCastException.
                        UserSorts.AddRange(((JObject)property.Value).Properties().Select(p => StiDataSortRule.LoadFromJson((JObject)p.Value)));
                        break;

                    case "TopN":
                        TopN = StiDataTopN.CreateFromJsonObject(property.Value as JObject);
                        break;

                    case "TransformActions":
                        TransformActions.AddRange(((JObject)property.Value).Properties().Select(p => StiDataActionRule.LoadFromJson((JObject)p.Value)));
                        break;

                    case "TransformFilters":
                        TransformFilters.AddRange(((JObject)property.Value).Properties().Select(p => StiDataFilterRule.LoadFromJson((JObject)p.Value)));
                        break;

                    case "TransformSorts":
                        TransformSorts.AddRange(((JObject)property.Value).Properties().Select(p => StiDataSortRule.LoadFromJson((JObject)p.Value)));
                        break;

                    case "DataFilters":
                        DataFilters.AddRange(((JObject)property.Value).Properties().Select(p => StiDataFilterRule.LoadFromJson((JObject)p.Value)));
                        break;

                    case "Title":
                        Title = StiTitle.CreateFromJsonObject(property.Value as JObject);
                        break;

                    case "TextFormat":
                        TextFormat = StiFormatService.CreateFromJsonObject(property.Value as JObject);
                        break;

                    case "TargetFormat":
                        TargetFormat = StiFormatService.CreateFromJsonObject(property.Value as JObject);
                        break;

                    case "Value":
                        // The meter loader returns a general meter that is cast with as; a meter
                        // of another kind loads as null and clears Value, and the same holds for
                        // Target and Series.
                        Value = Stimulsoft.Dashboard.Components.Helpers.StiMeterLoader.LoadFromJson(property.Value as JObject) as StiValueIndicatorMeter;
                        break;

                    case "Target":
                        Target = Stimulsoft.Dashboard.Components.Helpers.StiMeterLoader.LoadFromJson(property.Value as JObject) as StiTargetIndicatorMeter;
                        break;

                    case "Series":
                        Series = Stimulsoft.Dashboard.Components.Helpers.StiMeterLoader.LoadFromJson(property.Value as JObject) as StiSeriesIndicatorMeter;
                        break;
                        
                    case "DataMode":
                        DataMode = StiJsonReportObjectHelper.DeserializeEnum<StiDataMode>(property);
                        break;
                        
                    case "ManuallyEnteredData":
                        ManuallyEnteredData = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Style":
                        Style = StiJsonReportObjectHelper.DeserializeEnum<StiElementStyleIdent>(property);
                        break;

                    case "Group":
                        Group = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "CrossFiltering":
                        CrossFiltering = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "CustomStyleName":
                        CustomStyleName = StiJsonReportObjectHelper.DeserializeString(property);
                        break;

                    case "Icon":
                        Icon = StiJsonReportObjectHelper.DeserializeEnum<StiFontIcons>(property);
                        break;

                    case "IconSet":
                        IconSet = StiJsonReportObjectHelper.DeserializeEnum<StiFontIconSet>(property);
                        break;

                    case "IconMode":
                        IconMode = StiJsonReportObjectHelper.DeserializeEnum<StiIndicatorIconMode>(property);
                        break;

                    case "IconRangeMode":
                        IconRangeMode = StiJsonReportObjectHelper.DeserializeEnum<StiIndicatorIconRangeMode>(property);
                        break;

                    case "CustomIcon":
                        CustomIcon = StiJsonReportObjectHelper.DeserializeByteArray(property);
                        break;

                    case "ForeColor":
                        ForeColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "GlyphColor":
                        GlyphColor = StiJsonReportObjectHelper.DeserializeColor(property);
                        break;

                    case "Font":
                        // The element's current font is handed to the deserializer along with the
                        // property.
                        Font = StiJsonReportObjectHelper.DeserializeFont(property, Font);
                        break;

                    case "IconAlignment":
                        IconAlignment = StiJsonReportObjectHelper.DeserializeEnum<StiIconAlignment>(property);
                        break;

                    case "TargetMode":
                        TargetMode = StiJsonReportObjectHelper.DeserializeEnum<StiTargetMode>(property);
                        break;

                    case "FontSizeMode":
                        FontSizeMode = StiJsonReportObjectHelper.DeserializeEnum<StiFontSizeMode>(property);
                        break;

                    case "IndicatorConditions":
                        // Appends conditions to the existing list, so load must run on an element
                        // whose IndicatorConditions list is still empty to avoid repeats.
                        IndicatorConditions.AddRange(((JObject)property.Value).Properties().Select(p => StiIndicatorElementCondition.LoadFromJson((JObject)p.Value)));
                        break;

                    case "IconRanges":
                        IconRanges.AddRange(((JObject)property.Value).Properties().Select(p => StiIndicatorIconRange.LoadFromJson((JObject)p.Value)));
                        break;

                    case "Shadow":
                        Shadow = StiJsonReportObjectHelper.DeserializeSimpleShadow(property);
                        break;

                    case "CornerRadius":
                        CornerRadius = StiJsonReportObjectHelper.DeserializeCornerRadius(property);
                        break;

                    case "ShowBlanks":
                        ShowBlanks = StiJsonReportObjectHelper.DeserializeBool(property);
                        break;

                    case "ValueType":
                        ValueType = StiJsonReportObjectHelper.DeserializeEnum<StiIndicatorValueType>(property);
                        break;
                }
            }
        }

        // A null cell clears Value; otherwise the helper builds a value meter for that data cell,
        // which replaces any meter held before.
        public void AddValue(IStiAppDataCell cell)
        {
            this.Value = cell == null 
                ? null 
                : Stimulsoft.Dashboard.Helpers.StiMeterHelper.Indicator.GetValue(cell);
        }

        // The meter is cast with as, so a non-StiMeter reaches the helper as null; there is no
        // null branch here, unlike the cell overload.
        public void AddValue(IStiMeter meter)
        {
            Value = Stimulsoft.Dashboard.Helpers.StiMeterHelper.Indicator.GetValue(meter as StiMeter);
        }

        public void RemoveValue()
        {
            Value = null;
        }

        // Returns the stored meter as is; null when no value is bound.
        public IStiMeter GetValue()
        {
            return Value;
        }

        // Converts the given meter into a value meter without storing it, so callers can obtain
        // the converted form while Value stays as it was; null in gives null out.
        public IStiMeter GetValue(IStiMeter meter)
        {
            return meter == null 
                ? null 
                : Stimulsoft.Dashboard.Helpers.StiMeterHelper.Indicator.GetValue(meter as StiMeter);
        }

        // Replaces any current value meter with a fresh one that aggregates with the Sum()
        // expression.
        public void CreateNewValue()
        {
            Value = new StiValueIndicatorMeter { Expression = "Sum()" };
        }

        // Same pattern as AddValue: a null cell clears Target, any other cell replaces it with the
        // helper's target meter.
        public void AddTarget(IStiAppDataCell cell)
        {
            this.Target = cell == null
                ? null
                : Stimulsoft.Dashboard.Helpers.StiMeterHelper.Indicator.GetTarget(cell);
        }

        // Casts with as before calling the helper, so a meter that is not a StiMeter is passed on
        // as null.
        public void AddTarget(IStiMeter meter)
        {
            Target = Stimulsoft.Dashboard.Helpers.StiMeterHelper.Indicator.GetTarget(meter as StiMeter);
        }

        public void RemoveTarget()
        {
            Target = null;
        }

        public IStiMeter GetTarget()
        {
            return Target;
        }

        // Converts without storing, as GetValue(meter) does for the value meter.
        public IStiMeter GetTarget(IStiMeter meter)
        {
            return meter == null 
                ? null 
                : Stimulsoft.Dashboard.Helpers.StiMeterHelper.Indicator.GetTarget(meter as StiMeter);
        }

        // The new target meter also starts with the Sum() aggregate expression.
        public void CreateNewTarget()
        {
            Target = new StiTargetIndicatorMeter { Expression = "Sum()" };
        }

        // A null cell clears Series; otherwise the helper builds a series meter for the cell.
        public void AddSeries(IStiAppDataCell cell)
        {
            this.Series = cell == null
                ? null
                : Stimulsoft.Dashboard.Helpers.StiMeterHelper.Indicator.GetSeries(cell);
        }

        public void AddSeries(IStiMeter meter)
        {
            Series = Stimulsoft.Dashboard.Helpers.StiMeterHelper.Indicator.GetSeries(meter as StiMeter);
        }

        public void RemoveSeries()
        {
            Series = null;
        }

        public IStiMeter GetSeries()
        {
            return Series;
        }

        // Converts to a series meter without touching Series; null in gives null out.
        public IStiMeter GetSeries(IStiMeter meter)
        {
            return meter == null 
                ? null 
                : Stimulsoft.Dashboard.Helpers.StiMeterHelper.Indicator.GetSeries(meter as StiMeter);
        }

        // Unlike the value and target meters, the new series meter gets no expression.
        public void CreateNewSeries()
        {
            Series = new StiSeriesIndicatorMeter();
        }

        // Returns a new list, so adding or removing entries in it leaves IconRanges unchanged,
        // while the range objects are the same instances and edits to them do affect the element.
        public List<IStiIndicatorIconRange> GetIconRanges()
        {
            var items = new List<IStiIndicatorIconRange>();
            items.AddRange(IconRanges);

            return items;
        }

        // Appends a range built by the parameterless constructor and hands it back so the caller
        // can fill in its icon and bounds.
        public IStiIndicatorIconRange AddRange()
        {
            var range = new StiIndicatorIconRange();
            IconRanges.Add(range);

            return range;
        }

        // Removes only when the index is below Count; an index at or past the end is ignored.
        public void RemoveRange(int index)
        {
            if (index < IconRanges.Count)
                IconRanges.RemoveAt(index);
        }

        // Discards all current ranges and installs four contiguous bands whose bounds are given as
        // strings: 0–25, 25–50, 50–75 and 75–100, each band ending where the next begins.
        public void CreatedDefaultRanges()
        {
            IconRanges.Clear();
            IconRanges.Add(new StiIndicatorIconRange(StiFontIcons.LineMinus, "0", "25"));
            IconRanges.Add(new StiIndicatorIconRange(StiFontIcons.LineUp, "25", "50"));
            IconRanges.Add(new StiIndicatorIconRange(StiFontIcons.TriangleUpFilled, "50", "75"));
            IconRanges.Add(new StiIndicatorIconRange(StiFontIcons.ArrowUp, "75", "100"));
        }
        #endregion

        #region Properties
        // Chooses the data source: UsingDataFields uses the Value, Target and Series meters,
        // ManuallyEnteringData uses the ManuallyEnteredData text.
        [
        StiSerializable,
        DefaultValue(StiDataMode.UsingDataFields),
        Browsable(false),
        TypeConverter(typeof(StiEnumConverter))
        ]
        public StiDataMode DataMode { get; set; }

        // Raw text read only through GetManuallyEnteredDataTable, and only in manual mode.
        [
        StiSerializable,
        DefaultValue(null),
        Browsable(false)
        ]
        public string ManuallyEnteredData { get; set; }

        // Returns null unless DataMode is ManuallyEnteringData; each call parses the text again,
        // so the table is never cached here.
        public StiDataTable GetManuallyEnteredDataTable()
        {
            if (DataMode != StiDataMode.ManuallyEnteringData)
                return null;

            return StiManuallyEnteredDataParser.GetIndicatorDataTable(ManuallyEnteredData, this);
        }

        // Copies data bindings from another element: a value, a target and a series meter are each
        // picked from its meters and copied into this element's own meter types; meters with no
        // match leave the current one untouched.
        public void ConvertFrom(IStiElement element)
        {
            var meters = element.FetchAllMeters();
            // Prefers a meter implementing IStiValueMeter and falls back to the first
            // IStiMeasureMeter; a null meter list gives null through the ?. operators.
            var valueMeter = meters?.FirstOrDefault(m => (m is IStiValueMeter)) as StiMeter ??
                     meters?.FirstOrDefault(m => (m is IStiMeasureMeter)) as StiMeter;

            if (valueMeter != null)
            {
                // An existing Value is reused and its settings overwritten through a Report-mode
                // JSON round trip, which copies the source's settings into the indicator's own
                // meter class even when the source is of a different class.
                Value = Value ?? new StiValueIndicatorMeter();
                Value.LoadFromJsonObject(valueMeter.SaveToJsonObject(StiJsonSaveMode.Report));
            }

            // The target is taken only from a meter implementing IStiTargetMeter, with no
            // fallback.
            var targetMeter = meters?.FirstOrDefault(m => (m is IStiTargetMeter)) as StiMeter;

            if (targetMeter != null)
            {
                Target = Target ?? new StiTargetIndicatorMeter();
                Target.LoadFromJsonObject(targetMeter.SaveToJsonObject(StiJsonSaveMode.Report));
            }

            // Prefers an IStiSeriesMeter and falls back to the first IStiDimensionMeter.
            var seriesMeter = meters?.FirstOrDefault(m => (m is IStiSeriesMeter)) as StiMeter ??
                     meters?.FirstOrDefault(m => (m is IStiDimensionMeter)) as StiMeter;

            if (seriesMeter != null)
            {
                Series = Series ?? new StiSeriesIndicatorMeter();
                Series.LoadFromJsonObject(seriesMeter.SaveToJsonObject(StiJsonSaveMode.Report));
            }

            // Gives the element an indicator interaction if it has none; an existing interaction
            // is kept.
            if (DashboardInteraction == null)
                DashboardInteraction = new StiIndicatorDashboardInteraction();
        }

        // Follows the ShouldSerializeX convention of System.ComponentModel: returns true when
        // TextFormat is not the general format, and treats null as non-default.
        private bool ShouldSerializeTextFormat()
        {
            return TextFormat == null || !(TextFormat is StiGeneralFormatService);
        }

        // Starts as Arial 13 regular; ShouldSerializeFont and AddPropertyFontArial13 both treat
        // that font as the default.
        Font font = new Font("Arial", 13);
        /// <summary>
        /// Gets or sets a font of the current component.
        /// </summary>
        [
        StiSerializable,
        StiCategory("Appearance"),
        Description("The font used to display text in the component."),
        StiOrder(180),
        TypeConverter(typeof(StiExpressionFontConverter)),
        Editor("Stimulsoft.Report.Design.Components.StiFontEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))
        ]
        public Font Font
        {
            get
            {
                return font;
            }
            set
            {
                // Refreshes the control only when a different Font object is assigned.
                if (font != value)
                {
                    font = value;
                    InvokeRefreshControl(nameof(Font));
                }
            }
        }

        private bool ShouldSerializeFont()
        {
            // True when the font is null or differs from Arial 13 regular in name, point size or
            // style; for example Arial 14 regular returns true because 14 is not 13.
            return Font == null || Font.Name != "Arial" || Font.SizeInPoints != 13 || Font.Style != FontStyle.Regular;
        }

        // Transparent is the starting value and is treated as unset by both
        // ShouldSerializeForeColor and SaveToJsonObject.
        Color foreColor = Color.Transparent;
        /// <summary>
        /// Gets or sets a foreground color of the current component, which is used to display text.
        /// </summary>
        [
        StiSerializable,
        StiCategory("Appearance"),
        Description("The foreground color of this component, which is used to display text."),
        StiOrder(210),
        TypeConverter(typeof(StiExpressionStyleColorConverter)),
        DefaultValue(typeof(Color), "Transparent"),
        StiExpressionAllowed(),
        Editor("Stimulsoft.Base.Drawing.Design.StiExpressionStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))
        ]
        public Color ForeColor
        {
            get
            {
                return foreColor;
            }
            set
            {
                if (foreColor != value)
                {
                    foreColor = value;
                    InvokeRefreshControl(nameof(ForeColor));
                }
            }
        }

        private bool ShouldSerializeForeColor()
        {
            return ForeColor != Color.Transparent;
        }

        // Returns the same list as GetMeters; the element owns no meters beyond the three.
        public override List<IStiMeter> FetchAllMeters()
        {
            return GetMeters();
        }

        // Collects meters in the fixed order Value, Target, Series, skipping nulls; for example
        // with only Value and Series bound the list has two items, and in manual mode it is always
        // empty.
        public override List<IStiMeter> GetMeters()
        {
            var meters = new List<IStiMeter>();

            if (DataMode == StiDataMode.UsingDataFields)
            {
                if (Value != null)
                    meters.Add(Value);
                if (Target != null)
                    meters.Add(Target);
                if (Series != null)
                    meters.Add(Series);
            }

            return meters;
        }

        public override List<string> RetrieveUsedDataNames()
        {
            // In manual mode this returns null rather than an empty list; in field mode the array
            // may hold nulls for unbound meters and is handed to the helper as is.
            return DataMode == StiDataMode.UsingDataFields ? StiUsedDataHelper.GetMany(new IStiMeter[] { Value, Target, Series }) : null;
        }

        [Browsable(false)]
        public override bool IsDefined
        {
            get
            {
                // True once any meter is bound, or whenever manual mode is selected, whether or
                // not ManuallyEnteredData holds any text.
                return Value != null || Target != null || Series != null || DataMode == StiDataMode.ManuallyEnteringData;
            }
        }

        // Assigned in the constructor with this element as its owner; it carries no serialization
        // attribute.
        [Browsable(false)]
        public StiElementLayout Layout { get; set; }

        // The setter refreshes only when a different list instance is assigned; adding to or
        // removing from the list itself goes around the setter and raises no refresh.
        List<StiDataSortRule> userSorts = new List<StiDataSortRule>();
        [
        StiSerializable(StiSerializationVisibility.List),
        Browsable(false)
        ]
        public List<StiDataSortRule> UserSorts
        {
            get
            {
                return userSorts;
            }
            set
            {
                if (userSorts != value)
                {
                    userSorts = value;
                    InvokeRefreshControl(nameof(UserSorts));
                }
            }
        }

        // True when TopN is null or its settings differ from the defaults.
        private bool ShouldSerializeTopN()
        {
            return TopN == null || !TopN.IsDefault;
        }

        // True when any of the three transform lists is null or holds at least one rule;
        // DataFilters and UserSorts play no part here.
        private bool ShouldSerializeDataTransformation()
        {
            return
                TransformActions == null || TransformActions.Any() ||
                TransformFilters == null || TransformFilters.Any() ||
                TransformSorts == null || TransformSorts.Any();
        }

        // True only when TransformActions, TransformFilters and TransformSorts all exist and are
        // empty.
        public bool IsDefaultDataTransformation()
        {
            return !ShouldSerializeDataTransformation();
        }

        // A bare object with no serialization attribute, so nothing is saved through it; it gives
        // the property grid an entry carrying the transformation editor and converter, while the
        // rules themselves live in the Transform lists.
        [
        StiCategory("Indicator"),
        StiOrder(103),
        StiPropertyLevel(StiLevel.Standard),
        Editor("Stimulsoft.Report.Components.Design.StiDataTransformationEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor)),
        TypeConverter(typeof(StiDataTransformationConverter))
        ]
        public object DataTransformation { get; set; } = new object();

        // Auto-property with no refresh call, unlike DataFilters and UserSorts.
        [
        StiSerializable(StiSerializationVisibility.List),
        Browsable(false)
        ]
        public List<StiDataActionRule> TransformActions { get; set; } = new List<StiDataActionRule>();

        // Backing list for DataFilters; replacing the list refreshes the control, mutating it does
        // not.
        List<StiDataFilterRule> dataFilters = new List<StiDataFilterRule>();
        [
        StiSerializable(StiSerializationVisibility.List),
        Browsable(false)
        ]
        public virtual List<StiDataFilterRule> DataFilters
        {
            get
            {
                return dataFilters;
            }
            set
            {
                if (dataFilters != value)
                {
                    dataFilters = value;
                    InvokeRefreshControl(nameof(DataFilters));
                }
            }
        }

        // TransformFilters and TransformSorts are plain auto-properties, so swapping their lists
        // raises no refresh.
        [Browsable(false)]
        [StiSerializable(StiSerializationVisibility.List)]
        public virtual List<StiDataFilterRule> TransformFilters { get; set; } = new List<StiDataFilterRule>();

        [Browsable(false)]
        [StiSerializable(StiSerializationVisibility.List)]
        public List<StiDataSortRule> TransformSorts { get; set; } = new List<StiDataSortRule>();

        // Starts as a default StiDataTopN, which is what ShouldSerializeTopN and SaveToJsonObject
        // test against.
        [Browsable(false)]
        [StiSerializable(StiSerializationVisibility.Reference)]
        public StiDataTopN TopN { get; set; } = new StiDataTopN();

        // Backing field also written directly by the CustomStyleName setter.
        StiElementStyleIdent style = StiElementStyleIdent.Dark;
        [
        StiSerializable(),
        StiCategory("Appearance"),
        StiOrder(280),
        DefaultValue(StiElementStyleIdent.Dark),
        StiPropertyLevel(StiLevel.Basic),
        TypeConverter(typeof(Stimulsoft.Dashboard.Components.Design.StiElementStyleConverter)),
        Editor("Stimulsoft.Dashboard.Design.Components.StiElementStyleEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor)),
        Description("Specifies the visual style used to draw this component.")
        ]
        public StiElementStyleIdent Style
        {
            get
            {
                return style;
            }
            set
            {
                if (style != value)
                {
                    style = value;

                    // Picking a built-in style clears CustomStyleName so no stale name survives;
                    // picking Custom keeps the current name.
                    if (value != StiElementStyleIdent.Custom)
                        CustomStyleName = string.Empty;

                    InvokeRefreshControl(nameof(Style));
                }
            }
        }

        // Starts empty; a non-blank value forces the style to Custom.
        private string customStyleName = string.Empty;
        [
        StiSerializable,
        DefaultValue(""),
        Browsable(false)
        ]
        public string CustomStyleName
        {
            get
            {
                return customStyleName;
            }
            set
            {
                if (customStyleName != value)
                {
                    customStyleName = value;

                    // A non-blank name sets the backing field to Custom directly, bypassing the
                    // Style setter so its name-clearing branch cannot run; for example, Style Dark
                    // followed by CustomStyleName "Blue" leaves Style reading Custom. A blank name
                    // leaves the style as it was.
                    if (!string.IsNullOrWhiteSpace(value))
                        style = StiElementStyleIdent.Custom;

                    InvokeRefreshControl(nameof(CustomStyleName));
                }
            }
        }

        // Created by the initialiser, so the constructor can set its text; the constructor uses
        // the localized element name.
        [
        StiSerializable(StiSerializationVisibility.Reference),
        StiCategory("Behavior"),
        StiOrder(490),
        TypeConverter(typeof(StiTitleConverter))
        ]
        public IStiTitle Title { get; set; } = new StiTitle();

        // Only the key "Title.Text" is handled; other names are ignored without error.
        void IStiGlobalizationProvider.SetString(string propertyName, string value)
        {
            if (propertyName == "Title.Text")
                Title.Text = value;
        }

        // Any key other than "Title.Text" throws ArgumentException, so callers should take keys
        // from GetAllStrings.
        string IStiGlobalizationProvider.GetString(string propertyName)
        {
            if (propertyName == "Title.Text")
                return Title.Text;

            throw new ArgumentException("Property with name " + propertyName);
        }

        // The single key listed here is the same one SetString and GetString accept.
        string[] IStiGlobalizationProvider.GetAllStrings()
        {
            return new[] { "Title.Text" };
        }

        public override int ToolboxPosition => 306;

        public override string LocalizedName => Loc.Get("Components", "StiIndicator");

        // A newly placed element is 160 by 160 at the origin.
        [
        Browsable(false)
        ]
        public override RectangleD DefaultClientRectangle => new RectangleD(0, 0, 160, 160);

        /// <inheritdoc cref="IStiElement.HelpUrl"/>
        public override string HelpUrl => StiHelpProvider.Dashboard.Indicator;

        // Set to a new indicator interaction by the constructor and by ConvertFrom when null.
        [
        Browsable(false),
        TypeConverter(typeof(Stimulsoft.Dashboard.Interactions.Design.StiDashboardInteractionConverter)),
        StiSerializable(StiSerializationVisibility.Reference)
        ]
        public virtual IStiDashboardInteraction DashboardInteraction { get; set; }

        // True when the interaction is null or differs from its defaults.
        private bool ShouldSerializeDashboardInteraction()
        {
            return DashboardInteraction == null || !DashboardInteraction.IsDefault;
        }

        // Builds one condition from all the arguments and appends it; no check is made for an
        // existing equal condition.
        public void AddIndicatorCondition(StiIndicatorFieldCondition field, StiFilterCondition condition,
            string value, StiFontIcons icon, Color iconColor, StiFontIcons targetIcon, Color targetIconColor, byte[] customIcon, StiIconAlignment iconAlignment, StiIconAlignment targetIconAlignment, StiIndicatorConditionPermissions permissions, 
            Font font, Color textColor, Color backColor)
        {
            this.IndicatorConditions.Add(new StiIndicatorElementCondition(field, condition, value, icon, iconColor, targetIcon, targetIconColor, customIcon, iconAlignment, targetIconAlignment, permissions, font, textColor, backColor));
        }

        // Returns a new list, empty when IndicatorConditions is null; the conditions in it are the
        // element's own objects.
        public List<IStiIndicatorElementCondition> FetchIndicatorConditions()
        {
            var conditions = new List<IStiIndicatorElementCondition>();
            if (this.IndicatorConditions != null)
                conditions.AddRange(this.IndicatorConditions);

            return conditions;
        }

        public void ClearIndicatorConditions()
        {
            IndicatorConditions.Clear();
        }

        /// <summary>
        /// Returns a list of all fonts that are used in a component.
        /// </summary>
        public override List<StiFont> GetFonts()
        {
            // Starts from the base list and adds the element font and the title font.
            var fonts = base.GetFonts();

            fonts.Add(new StiFont(Font));
            fonts.Add(new StiFont(((IStiFont)Title).Font));

            // Walks the base Conditions collection, not IndicatorConditions; only entries that
            // implement IStiIndicatorElementCondition contribute fonts.
            foreach (var cond in Conditions)
            {
                var condIndicator = cond as IStiIndicatorElementCondition;
                if (condIndicator != null)
                {
                    fonts.Add(new StiFont(condIndicator.Font));

                    // The icon font is needed when the condition shows an icon in either the value
                    // or the target position.
                    if ((condIndicator.IconAlignment != StiIconAlignment.None) || (condIndicator.TargetIconAlignment != StiIconAlignment.None))
                        fonts.Add(StiFontIconsHelper.GetFont());
                }
            }

            // Without custom image bytes the element's own icon is drawn from the icon font, so
            // that font is listed too.
            if (CustomIcon == null)
                fonts.Add(StiFontIconsHelper.GetFont());

            // Distinct drops repeats as StiFont equality defines them, so the icon font added for
            // several conditions can appear once.
            return fonts.Distinct().ToList();
        }

        // Starts as a default shadow, which ShouldSerializeShadow treats as unset.
        StiSimpleShadow shadow = new StiSimpleShadow();
        /// <summary>
        /// Gets or sets the shadow location.
        /// </summary>
        [
        StiSerializable,
        Description("Shadow settings of the component."),
        StiCategory("Appearance"),
        StiPropertyLevel(StiLevel.Standard),
        StiOrder(269)
        ]
        public StiSimpleShadow Shadow
        {
            get
            {
                return shadow;
            }
            set
            {
                // Refreshes only when a different shadow object is assigned.
                if (shadow != value)
                {
                    shadow = value;
                    InvokeRefreshControl(nameof(Shadow));
                }
            }
        }

        private bool ShouldSerializeShadow()
        {
            return Shadow == null || !Shadow.IsDefault;
        }

        // Starts with every corner at radius 0, the default that ShouldSerializeCornerRadius tests
        // through IsDefault.
        StiCornerRadius cornerRadius = new StiCornerRadius(0f);
        /// <summary>
        /// Gets or sets a value indicating how to draw the component.
        /// </summary>
        [
        StiSerializable,
        Description("Represents the value to which the corners are rounded (Top-Left, Top-Right, Bottom-Right, Bottom-Left)."),
        StiCategory("Appearance"),
        StiPropertyLevel(StiLevel.Standard),
        StiOrder(150)
        ]
        public StiCornerRadius CornerRadius
        {
            get
            {
                return cornerRadius;
            }
            set
            {
                if (cornerRadius != value)
                {
                    cornerRadius = value;
                    InvokeRefreshControl(nameof(CornerRadius));
                }
            }
        }

        private bool ShouldSerializeCornerRadius()
        {
            return CornerRadius == null || !CornerRadius.IsDefault;
        }

        // Starts false; SaveToJsonObject writes it with AddPropertyBool without passing a default.
        [
        StiSerializable,
        DefaultValue(false),
        StiCategory("Behavior"),
        StiPropertyLevel(StiLevel.Standard),
        TypeConverter(typeof(Stimulsoft.Base.Localization.StiBoolConverter)),
        Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor)),
        StiOrder(445)
        ]
        public bool ShowBlanks { get; set; }

        // Passes straight through to the base property; the override exists to attach this
        // element's attributes, including its interaction editor.
        [
        StiPropertyLevel(StiLevel.Standard),
        StiCategory("Behavior"),
        Editor("Stimulsoft.Report.Components.Design.StiElementInteractionEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor)),
        TypeConverter(typeof(Stimulsoft.Dashboard.Interactions.Design.StiDashboardInteractionConverter)),
        StiOrder(205),
        StiSerializable(StiSerializationVisibility.Reference),
        Browsable(true)
        ]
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

        // Decides from DashboardInteraction: true when it is null or not default.
        private bool ShouldSerializeInteraction()
        {
            return DashboardInteraction == null || !DashboardInteraction.IsDefault;
        }

        // Starts as the general format; the setter stores any value, including null, without
        // comparing or refreshing.
        StiFormatService textFormat = new StiGeneralFormatService();
        [
        Editor("Stimulsoft.Report.Components.TextFormats.Design.StiTextFormatEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor)),
        StiSerializable(StiSerializationVisibility.Reference, StiSerializeTypes.SerializeToAll),
        StiCategory("Behavior"),
        StiPropertyLevel(StiLevel.Standard),
        StiOrder(480),
        Stimulsoft.Base.Design.StiWpfEditor(StiWpfEditorType.TextFormat)
        ]
        public StiFormatService TextFormat
        {
            get
            {
                return textFormat;
            }
            set
            {
                textFormat = value;
            }
        }

        // True when TargetFormat is null or not equal to a fresh percentage format, as Equals of
        // the format service decides.
        private bool ShouldSerializeTargetFormat()
        {
            return TargetFormat == null || !TargetFormat.Equals(new StiPercentageFormatService());
        }

        // Starts as the percentage format; like TextFormat, its setter neither compares nor
        // refreshes.
        StiFormatService targetFormat = new StiPercentageFormatService();
        [
        Editor("Stimulsoft.Report.Components.TextFormats.Design.StiTargetFormatEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor)),
        StiSerializable(StiSerializationVisibility.Reference, StiSerializeTypes.SerializeToAll),
        StiCategory("Behavior"),
        StiPropertyLevel(StiLevel.Standard),
        StiOrder(482)
        ]
        public StiFormatService TargetFormat
        {
            get
            {
                return targetFormat;
            }
            set
            {
                targetFormat = value;
            }
        }

        // Transparent counts as unset, matching the default passed when saving.
        private bool ShouldSerializeGlyphColor()
        {
            return GlyphColor != Color.Transparent;
        }

        // Unbound by default; null meters are skipped by GetMeters, serialization and Clone.
        [
        DefaultValue(null),
        StiSerializable(StiSerializationVisibility.Reference),
        Browsable(false)
        ]
        public StiValueIndicatorMeter Value { get; set; }

        [
        DefaultValue(null),
        StiSerializable(StiSerializationVisibility.Reference),
        Browsable(false)
        ]
        public StiTargetIndicatorMeter Target { get; set; }

        [
        DefaultValue(null),
        StiSerializable(StiSerializationVisibility.Reference),
        Browsable(false)
        ]
        public StiSeriesIndicatorMeter Series { get; set; }

        // Raw image bytes; when set, GetFonts leaves out the icon font and SaveToJsonObject writes
        // them as Base64.
        [
        DefaultValue(null),
        StiSerializable,
        TypeConverter(typeof(Stimulsoft.Dashboard.Components.Image.Design.StiImageBytesConverter)),
        StiPropertyLevel(StiLevel.Basic),
        Editor("Stimulsoft.Dashboard.Design.Components.StiElementEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor)),
        Browsable(false)
        ]
        public byte[] CustomIcon { get; set; }

        // Starts as ArrowUpFilled, the default SaveToJsonObject checks against.
        [
        StiSerializable,
        DefaultValue(StiFontIcons.ArrowUpFilled),
        Browsable(false),
        TypeConverter(typeof(StiEnumConverter))
        ]
        public StiFontIcons Icon { get; set; } = StiFontIcons.ArrowUpFilled;

        // Has no initialiser, so it starts at the enum's default value.
        [
        StiSerializable,
        Browsable(false),
        TypeConverter(typeof(StiEnumConverter))
        ]
        public StiFontIconSet IconSet { get; set; }

        // Starts as Left.
        StiIconAlignment iconAlignment = StiIconAlignment.Left;
        [
        StiSerializable,
        StiCategory("Behavior"),
        StiOrder(197),
        StiPropertyLevel(StiLevel.Standard),
        DefaultValue(StiIconAlignment.Left),
        TypeConverter(typeof(StiEnumConverter)),
        Editor("Stimulsoft.Dashboard.Design.Components.StiIndicatorIconAlignmentEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))
        ]
        public StiIconAlignment IconAlignment
        {
            get
            {
                return iconAlignment;
            }
            set
            {
                // Center is stored as None, so reading the property after assigning Center returns
                // None; the setter raises no refresh.
                if (value == StiIconAlignment.Center)
                    value = StiIconAlignment.None;

                iconAlignment = value;
            }
        }

        // Starts as SameMeterAsInTheVisualElement, the same default used when saving.
        [
        StiSerializable,
        StiCategory("Indicator"),
        StiOrder(108),
        StiPropertyLevel(StiLevel.Standard),
        DefaultValue(StiTargetMode.SameMeterAsInTheVisualElement),
        TypeConverter(typeof(Stimulsoft.Base.Localization.StiEnumConverter)),
        Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))
        ]
        public StiTargetMode TargetMode { get; set; } = StiTargetMode.SameMeterAsInTheVisualElement;

        // The element's own condition list, filled by AddIndicatorCondition and by loading,
        // emptied by ClearIndicatorConditions.
        [
        StiSerializable(StiSerializationVisibility.List),
        Browsable(false),
        TypeConverter(typeof(Stimulsoft.Dashboard.Components.Indicator.Design.StiIndicatorConditionConverter))
        ]
        public List<StiIndicatorElementCondition> IndicatorConditions { get; set; } = new List<StiIndicatorElementCondition>();

        // Starts as Ranges, matching the default passed when saving.
        [
        StiSerializable,
        DefaultValue(StiIndicatorIconMode.Ranges),
        Browsable(false),
        TypeConverter(typeof(Stimulsoft.Base.Localization.StiEnumConverter))
        ]
        public StiIndicatorIconMode IconMode { get; set; } = StiIndicatorIconMode.Ranges;

        // Starts as RelativePercent, matching the default passed when saving.
        [
        StiSerializable,
        DefaultValue(StiIndicatorIconMode.Ranges),
        Browsable(false),
        TypeConverter(typeof(Stimulsoft.Base.Localization.StiEnumConverter))
        ]
        public StiIndicatorIconRangeMode IconRangeMode { get; set; } = StiIndicatorIconRangeMode.RelativePercent;

        // Starts empty; CreatedDefaultRanges fills it with four bands.
        [
        StiSerializable(StiSerializationVisibility.List),
        Browsable(false)
        ]
        public virtual List<StiIndicatorIconRange> IconRanges { get; set; } = new List<StiIndicatorIconRange>();

        // Starts at the enum's default value; ShouldSerializeValueType and saving both treat Value
        // as unset.
        [
        StiSerializable,
        DefaultValue(StiIndicatorValueType.Value),
        StiCategory("Indicator"),
        StiOrder(117), StiPropertyLevel(StiLevel.Standard),
        TypeConverter(typeof(Stimulsoft.Base.Localization.StiEnumConverter)),
        Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))
        ]
        public StiIndicatorValueType ValueType { get; set; }

        private bool ShouldSerializeValueType()
        {
            return ValueType != StiIndicatorValueType.Value;
        }

        // Decides from IndicatorConditions: true when that list is null or holds at least one
        // condition.
        private bool ShouldSerializeConditions()
        {
            return IndicatorConditions == null || IndicatorConditions.Count > 0;
        }

        // Passes through to the base collection; RefreshProperties.All makes the property grid
        // reread every property after this one is edited.
        [
        StiSerializable(StiSerializationVisibility.List),
        StiPropertyLevel(StiLevel.Standard),
        StiCategory("Appearance"),
        StiOrder(141),
        RefreshProperties(RefreshProperties.All),
        TypeConverter(typeof(Stimulsoft.Dashboard.Components.Indicator.Design.StiIndicatorConditionConverter)),
        Editor("Stimulsoft.Dashboard.Design.Components.StiIndicatorConditionsEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor)),
        Browsable(true)
        ]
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

        // Auto-property with no refresh on change, unlike ForeColor.
        [
        StiSerializable,
        DefaultValue(typeof(Color), "Transparent"),
        StiCategory("Appearance"),
        StiOrder(220),
        TypeConverter(typeof(StiStyleColorConverter)),
        Editor("Stimulsoft.Base.Drawing.Design.StiStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor)),
        Description("Gets or sets a glyph color for this element.")
        ]
        public Color GlyphColor { get; set; } = Color.Transparent;

        // Starts as Auto, the default passed when saving.
        [
        StiSerializable(),
        DefaultValue(StiFontSizeMode.Auto),
        StiCategory("Appearance"),
        StiOrder(185),
        StiPropertyLevel(StiLevel.Standard),
        TypeConverter(typeof(StiEnumConverter)),
        Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))
        ]
        public StiFontSizeMode FontSizeMode { get; set; } = StiFontSizeMode.Auto;
        #endregion

        #region Overrides
        // Returns the drill-down target page only when the interaction's click action is
        // DrillDown; every other case yields null rather than an empty list.
        public override List<StiPage> GetNestedPages()
        {
            if (DashboardInteraction == null || DashboardInteraction.OnClick != StiInteractionOnClick.DrillDown)
                return null;

            var pageKey = DashboardInteraction?.DrillDownPageKey;

            // An empty key means no page was chosen, so there is nothing to look up.
            if (StiKeyHelper.IsEmptyKey(pageKey))
                return null;

#pragma warning disable CS0618 // Type or member is obsolete
            var page = Report.Pages.ToList().FirstOrDefault(p => p.Guid == pageKey);
#pragma warning restore CS0618 // Type or member is obsolete

            if (page == null)
                return null;

            return new List<StiPage> { page };
        }
        #endregion

        /// <summary>
        /// Creates a new object of the StiIndicatorElement type.
        /// </summary>
        public StiIndicatorElement() : this(RectangleD.Empty)
        {

        }

        /// <summary>
        /// Creates a new object of the StiIndicatorElement type.
        /// </summary>
        /// <param name="rect">Bounds of the newly generated object.</param>
        public StiIndicatorElement(RectangleD rect) : base(rect)
        {            
            // Field and property initialisers run before this body, so Title already exists and
            // gets the localized element name as its text.
            this.Title.Text = LocalizedName;
            // The parameterless constructor chains here, so every instance starts with an
            // indicator interaction and a layout bound to itself.
            this.DashboardInteraction = new StiIndicatorDashboardInteraction();
            this.Layout = new StiElementLayout(this);
        }

        #region IStiGroupElement
        // Starts as an empty string, matching DefaultValue and the NullOrEmpty check used when
        // saving.
        [
        StiSerializable,
        StiCategory("Indicator"),
        DefaultValue(""),
        StiOrder(104), StiPropertyLevel(StiLevel.Standard),
        ]
        public string Group { get; set; } = "";
        #endregion

        #region IStiCrossFiltering
        // Starts true; SaveToJsonObject passes true as the default.
        [
        StiSerializable,
        StiCategory("Indicator"),
        DefaultValue(true),
        StiOrder(102),
        StiPropertyLevel(StiLevel.Standard),
        TypeConverter(typeof(Stimulsoft.Base.Localization.StiBoolConverter)),
        Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))
        ]
        public bool CrossFiltering { get; set; } = true;
        #endregion
    }
}
