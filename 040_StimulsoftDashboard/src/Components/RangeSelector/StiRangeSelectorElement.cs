/*
 * A range-selector filter element for dashboards. It holds value, argument and series meters,
 * writes its settings to JSON and reads them back, clones itself, and reports the meters and data
 * names it uses. DataMode decides where data comes from. Under UsingDataFields, FetchAllMeters,
 * GetMeters and RetrieveUsedDataNames return the meters. Under ManuallyEnteringData those lists
 * come back empty, and GetManuallyEnteredDataTable parses ManuallyEnteredData instead. Meters are
 * built from data cells or from existing meters through StiMeterHelper.RangeSelector, and
 * CreateNextMeter decides which slot a dropped cell fills. As a filter element it has no parent
 * key and exposes a single identity rule keyed by its own Key.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Annotations;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Services;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Dashboard.Components.Helpers;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Painters;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using Font = System.Drawing.Font;

#region StiRangeSelectorElement
namespace Stimulsoft.Dashboard.Components.RangeSelector
{
    // Painters, designers, the export tool and the visualizers are named here as
    // assembly-qualified type strings, so this class holds no compile-time reference to those
    // types.
    [StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiRangeSelectorElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfPainter("Stimulsoft.Dashboard.Drawing.Wpf.Painters.StiRangeSelectorElementWpfPainter, Stimulsoft.Dashboard.Drawing.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiRangeSelectorElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfDesigner("Stimulsoft.Dashboard.WpfDesign.Designers.StiRangeSelectorElementWpfDesigner, Stimulsoft.Dashboard.WpfDesign, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiServiceBitmap(typeof(Stimulsoft.Dashboard.Components.StiElement), "Stimulsoft.Dashboard.Images.Toolbox.StiSlider.png")]
    [StiContextTool(typeof(IStiComponentDesigner))]
    [StiExportTool("Stimulsoft.Dashboard.Export.Tools.StiRangeSelectorElementExportTool, Stimulsoft.Dashboard.Export, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiRangeSelectorElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfVisualizer("Stimulsoft.Dashboard.Viewer.Wpf.Visualizers.StiRangeSelectorElementWpfVisualizer, Stimulsoft.Dashboard.Viewer.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    public class StiRangeSelectorElement : StiElement, IStiRangeSelectorElement, IStiFilterElement, IStiUserFilters
    {
        #region Methods.IStiJsonReportObject
        // Starts from the object the base class produces, then appends this element's own
        // properties. Meters and collections are written only when they exist, and Values only
        // when it has at least one item. Each enum is passed together with its declared default,
        // and strings go through the NullOrEmpty helper.
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            // DataFilters is written as a keyed object of rules via JObjectCollection.
            // LoadFromJsonObject reads it back by walking that object's child properties.
            jObject.AddPropertyJObject("DataFilters", DataFilters.JObjectCollection(mode));
            jObject.AddPropertyColor("ForeColor", ForeColor);
            jObject.AddPropertyFontArial8("Font", Font);

            // An empty or null Values list writes no key. On load, a missing key leaves Values
            // holding whatever it held before.
            if (Values != null && Values.Count > 0)
                jObject.AddPropertyJObject("Values", Values.JObjectCollection(mode));

            if (Arguments != null)
                jObject.AddPropertyJObject("Arguments", Arguments.SaveToJsonObject(mode));

            if (Series != null)
                jObject.AddPropertyJObject("Series", Series.SaveToJsonObject(mode));

            if (ManualDataSliderMeter != null)
                jObject.AddPropertyJObject("ManualDataSliderMeter", ManualDataSliderMeter.SaveToJsonObject(mode));

            jObject.AddPropertyStringNullOrEmpty("Min", Min);
            jObject.AddPropertyStringNullOrEmpty("Max", Max);
            jObject.AddPropertyStringNullOrEmpty("InitialValue", InitialValue);
            jObject.AddPropertyStringNullOrEmpty("InitialToValue", InitialToValue);
            jObject.AddPropertyEnum("Style", Style, StiElementStyleIdent.Auto);
            jObject.AddPropertyStringNullOrEmpty("Group", Group);
            jObject.AddPropertyEnum("InclusionMode", InclusionMode, StiFilterInclusionMode.Include);
            jObject.AddPropertyStringNullOrEmpty("CustomStyleName", CustomStyleName);
            jObject.AddPropertyCornerRadius("CornerRadius", CornerRadius);
            jObject.AddPropertyShadow("Shadow", Shadow);
            jObject.AddPropertyEnum("SnapMode", SnapMode, StiRangeSelectorSnapMode.None);
            jObject.AddPropertyEnum("DateTimeStep", DateTimeStep, StiRangeSelectorDateTimeStep.Day);
            jObject.AddPropertyStringNullOrEmpty("NumericStep", NumericStep);
            jObject.AddPropertyEnum("DataMode", DataMode, StiDataMode.UsingDataFields);
            jObject.AddPropertyStringNullOrEmpty("ManuallyEnteredData", ManuallyEnteredData);
            jObject.AddPropertyEnum("SeriesType", SeriesType, StiRangeSelectorSeriesType.Line);

            // The general format service is the initial TextFormat value, so the default format
            // adds nothing to the output. A loaded document without a TextFormat key keeps the
            // element's current format.
            if (TextFormat != null && !(TextFormat is StiGeneralFormatService))
                jObject.AddPropertyJObject("TextFormat", TextFormat.SaveToJsonObject(mode));

            return jObject;
        }

        // Runs the base loader first and then sets each property by name. Names this switch
        // doesn't handle are ignored, and each case sets only its own property, so property order
        // in the JSON does not matter.
        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case "DataFilters":
                        // Each child property becomes one rule. AddRange appends to the existing
                        // list, so rules already present stay ahead of the loaded ones.
                        DataFilters.AddRange(((JObject) property.Value).Properties().Select(p => StiDataFilterRule.LoadFromJson((JObject) p.Value)));
                        break;

                    case "ForeColor":
                        this.ForeColor = property.DeserializeColor();
                        break;

                    case "Font":
                        this.Font = property.DeserializeFont(this.Font);
                        break;

                    case "Values":
                        // The generic meter loader returns a base meter. The as cast turns any
                        // other meter type into null, and Where drops those nulls, so only
                        // StiValueRangeSelectorMeter entries reach Values.
                        Values.AddRange(((JObject) property.Value).Properties().Select(p => StiMeterLoader.LoadFromJson((JObject) p.Value) as StiValueRangeSelectorMeter).Where(m => m != null));
                        break;

                    case "Arguments":
                        // If the loaded meter is not an argument range-selector meter, the as cast
                        // leaves Arguments null.
                        Arguments = StiMeterLoader.LoadFromJson((JObject) property.Value) as StiArgumentRangeSelectorMeter;
                        break;

                    case "Series":
                        Series = StiMeterLoader.LoadFromJson((JObject) property.Value) as StiSeriesRangeSelectorMeter;
                        break;

                    case "ManualDataSliderMeter":
                        // Same pattern as Arguments: a meter of another type yields null here.
                        ManualDataSliderMeter = StiMeterLoader.LoadFromJson((JObject) property.Value) as StiValueRangeSelectorMeter;
                        break;

                    case "Min":
                        this.Min = property.DeserializeString();
                        break;

                    case "Max":
                        this.Max = property.DeserializeString();
                        break;

                    case "InitialValue":
                        this.InitialValue = property.DeserializeString();
                        break;

                    case "InitialToValue":
                        this.InitialToValue = property.DeserializeString();
                        break;

                    case "Style":
                        this.Style = property.DeserializeEnum<StiElementStyleIdent>();
                        break;

                    case "Group":
                        this.Group = property.DeserializeString();
                        break;

                    case "InclusionMode":
                        this.InclusionMode = property.DeserializeEnum<StiFilterInclusionMode>();
                        break;                        

                    case "CustomStyleName":
                        this.CustomStyleName = property.DeserializeString();
                        break;

                    case "CornerRadius":
                        this.CornerRadius = property.DeserializeCornerRadius();
                        break;

                    case "Shadow":
                        this.Shadow = property.DeserializeSimpleShadow();
                        break;

                    case "SnapMode":
                        this.SnapMode = property.DeserializeEnum<StiRangeSelectorSnapMode>();
                        break;

                    case "DateTimeStep":
                        this.DateTimeStep = property.DeserializeEnum<StiRangeSelectorDateTimeStep>();
                        break;

                    case "NumericStep":
                        this.NumericStep = property.DeserializeString();
                        break;

                    case "DataMode":
                        this.DataMode = property.DeserializeEnum<StiDataMode>();
                        break;

                    case "ManuallyEnteredData":
                        this.ManuallyEnteredData = property.DeserializeString();
                        break;

                    case "SeriesType":
                        this.SeriesType = property.DeserializeEnum<StiRangeSelectorSeriesType>();
                        break;                        

                    case "TextFormat":
                        // The format type is rebuilt from the JSON object by StiFormatService,
                        // replacing the current format.
                        TextFormat = StiFormatService.CreateFromJsonObject((JObject) property.Value);
                        break;
                }
            }
        }
        #endregion

        #region IStiCloneable
        // After the base clone, every reference-typed member below is replaced with a copy so the
        // clone shares no meter, rule, shadow or corner-radius instance with this element. Null
        // meters stay null through the ?. operator.
        public override object Clone(bool cloneProperties)
        {
            var rangeSelectorElement = base.Clone(cloneProperties) as StiRangeSelectorElement;
            rangeSelectorElement.ManualDataSliderMeter = this.ManualDataSliderMeter?.Clone() as StiValueRangeSelectorMeter;
            // Null entries, and entries whose clone is not a StiValueRangeSelectorMeter, are
            // dropped. A three-item list with one null entry becomes a two-item copy.
            rangeSelectorElement.Values = this.Values?.Select(v => v?.Clone() as StiValueRangeSelectorMeter).Where(v => v != null).ToList();
            rangeSelectorElement.Arguments= this.Arguments?.Clone() as StiArgumentRangeSelectorMeter;
            rangeSelectorElement.Series= this.Series?.Clone() as StiSeriesRangeSelectorMeter;
            // This goes through the UserFilters setter. A new list is never the same reference, so
            // the clone receives an InvokeRefreshControl call for UserFilters.
            rangeSelectorElement.UserFilters= this.UserFilters.Select(c => c.Clone() as StiDataFilterRule).ToList();
            rangeSelectorElement.DataFilters = this.DataFilters.Select(c => c.Clone() as StiDataFilterRule).ToList();
            rangeSelectorElement.Shadow = this.Shadow?.Clone() as StiSimpleShadow;
            rangeSelectorElement.CornerRadius = this.CornerRadius?.Clone() as StiCornerRadius;
            
            return rangeSelectorElement;
        }
        #endregion

        #region Properties
        // The single argument meter. Null means no argument is bound, which AddArgumentMeter(null)
        // and RemoveArgumentMeter both produce.
        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiArgumentRangeSelectorMeter Arguments { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        [DefaultValue(null)]
        public StiSeriesRangeSelectorMeter Series { get; set; }

        [StiSerializable]
        [DefaultValue(StiRangeSelectorSnapMode.None)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Browsable(false)]
        public StiRangeSelectorSnapMode SnapMode { get; set; }

        // Kept as text because GetNumericStep evaluates it as a report expression rather than
        // parsing it as a plain number.
        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string NumericStep { get; set; }

        [StiSerializable]
        [DefaultValue(StiRangeSelectorDateTimeStep.Day)]
        [Browsable(false)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Description("Specifies the date/time step for the range selector.")]
        public StiRangeSelectorDateTimeStep DateTimeStep { get; set; }

        [StiSerializable]
        [DefaultValue(StiRangeSelectorSeriesType.Line)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Description("Specifies the series type for the range chart.")]
        [Browsable(false)]
        public StiRangeSelectorSeriesType SeriesType { get; set; }
        #endregion

        #region IStiDataNameRetrieval
        [StiSerializable]
        [DefaultValue(StiDataMode.UsingDataFields)]
        [Browsable(false)]
        [TypeConverter(typeof(StiEnumConverter))]
        public StiDataMode DataMode { get; set; }

        [StiSerializable]
        [DefaultValue((string)null)]
        [Browsable(false)]
        public string ManuallyEnteredData { get; set; }

        // Outside ManuallyEnteringData this returns null, so callers must check the mode or handle
        // null. In that mode the text is parsed against this element by
        // StiManuallyEnteredDataParser.
        public StiDataTable GetManuallyEnteredDataTable()
        {
            if (DataMode != StiDataMode.ManuallyEnteringData)
                return null;

            return StiManuallyEnteredDataParser.GetChartDataTable(this.ManuallyEnteredData, this);
        }           

        // Replaces Values with a new list before adding, so earlier meters are discarded. Example:
        // with two meters present, AddValueMeter(cell) leaves exactly one. A null cell leaves an
        // empty list.
        public void AddValueMeter(IStiAppDataCell cell)
        {
            Values = new List<StiValueRangeSelectorMeter>();

            if (cell != null)
            {
                Values.Add(StiMeterHelper.RangeSelector.GetValue(cell));
            }
        }

        // Same replace-then-add behaviour as the cell overload, with the meter passed to the
        // helper as a StiMeter.
        public void AddValueMeter(IStiMeter meter)
        {
            Values = new List<StiValueRangeSelectorMeter>();

            if (meter != null)
            {
                Values.Add(StiMeterHelper.RangeSelector.GetValue(meter as StiMeter));
            }
        }

        // Only the first value meter is exposed here. An empty list returns null.
        public IStiMeter GetValueMeter()
        {
            return Values.FirstOrDefault();
        }

        // Clears by assigning an empty list rather than null, so later Count, Add and Clear calls
        // on Values still work.
        public void RemoveValueMeter()
        {
            Values = new List<StiValueRangeSelectorMeter>();
        }

        // Leaves Values with exactly one blank meter, replacing any existing ones.
        public void CreateNewValueMeter()
        {
            Values = new List<StiValueRangeSelectorMeter>
            {
                new StiValueRangeSelectorMeter()
            };
        }

        // A null cell clears Arguments, so this call also serves as a remove.
        public void AddArgumentMeter(IStiAppDataCell cell)
        {
            Arguments = cell != null ? StiMeterHelper.RangeSelector.GetArgument(cell) : null;
        }

        public void AddArgumentMeter(IStiMeter meter)
        {
            Arguments = meter != null ? StiMeterHelper.RangeSelector.GetArgument(meter as StiMeter) : null;
        }

        public IStiMeter GetArgumentMeter()
        {
            return Arguments;
        }

        public void RemoveArgumentMeter()
        {
            Arguments = null;
        }

        public void CreateNewArgumentMeter()
        {
            Arguments = new StiArgumentRangeSelectorMeter();
        }

        public void AddSeriesMeter(IStiAppDataCell cell)
        {
            // As with arguments, a null cell clears Series.
            Series = cell != null ? StiMeterHelper.RangeSelector.GetSeries(cell) : null;
        }

        public void AddSeriesMeter(IStiMeter meter)
        {
            Series = meter != null ? StiMeterHelper.RangeSelector.GetSeries(meter as StiMeter) : null;
        }

        public IStiMeter GetSeriesMeter()
        {
            return Series;
        }

        public void RemoveSeriesMeter()
        {
            Series = null;
        }

        public void CreateNewSeriesMeter()
        {
            Series = new StiSeriesRangeSelectorMeter();
        }

        #endregion

        #region IStiFilterElement
        // A range selector has no parent filter, so the key is always null and SetParentKey
        // ignores its input.
        string IStiFilterElement.GetParentKey()
        {
            return null;
        }

        void IStiFilterElement.SetParentKey([UsedImplicitly] string key)
        {
        }

        void IStiFilterElement.ApplyDefaultFilters()
        {
        }

        // Returns a one-rule list whose Is_FilterElement condition carries this element's Key, so
        // a filter can be matched back to the element that produced it.
        List<StiDataFilterRule> IStiFilterElement.GetIdentityFilters()
        {
            return new StiDataFilterRule
                {
                    Condition = StiDataFilterCondition.Is_FilterElement,
                    ElementKey = Key
                }
                .ToList();
        }

        #region UserFilters

        // Backing field for UserFilters. It starts as an empty list, so the getter does not return
        // null unless null is assigned.
        private List<StiDataFilterRule> userFilters = new List<StiDataFilterRule>();
        // These selection properties carry no StiSerializable attribute, unlike most properties of
        // this element.
        [DefaultValue((object) null)]
        [Browsable(false)]
        public object SelectedValue { get; set; }

        [DefaultValue((object) null)]
        [Browsable(false)]
        public String SelectedKey { get; set; }

        [DefaultValue((object) null)]
        [Browsable(false)]
        public String SelectedLabel { get; set; }

        [DefaultValue(null)]
        [Browsable(false)]
        public int SelectedIndex { get; set; }
        #endregion

        // The setter compares references only. Assigning the same list instance does nothing,
        // while any different list, even with equal contents, raises InvokeRefreshControl with the
        // property name.
        [Browsable(false)]
        [StiSerializable(StiSerializationVisibility.List)]
        public virtual List<StiDataFilterRule> UserFilters
        {
            get
            {
                return this.userFilters;
            }

            set
            {
                if (this.userFilters != value)
                {
                    this.userFilters = value;
                    InvokeRefreshControl("UserFilters");
                }
            }
        }
        #endregion

        #region IStiElementConvert
        // Rebuilds Values from another element's meters and leaves Arguments and Series untouched.
        // Value and measure meters are copied, except those that are also series meters. Example:
        // a source with two measures and one series yields two value meters.
        public void ConvertFrom(IStiElement element)
        {
            var meters = element.FetchAllMeters();

            Values.Clear();

            if (meters != null)
            {
                meters
                    .Where(m => (m is IStiValueMeter || m is IStiMeasureMeter) && !(m is IStiSeriesMeter))
                    .Cast<StiMeter>()
                    .ToList()
                    .ForEach(m =>
                    {
                        var valueMeter = new StiValueRangeSelectorMeter();
                        // A JSON round trip carries the source meter's saved settings into a new
                        // range-selector meter without sharing the instance. The expression is
                        // then passed through StiExpressionHelper.RemoveFunction.
                        valueMeter.LoadFromJsonObject(m.SaveToJsonObject());
                        valueMeter.Expression = StiExpressionHelper.RemoveFunction(valueMeter.Expression);
                        Values.Add(valueMeter);
                    });
            }
        }
        #endregion

        #region IStiElementMeterRetrieval
        // Order is Values first, then Arguments, then Series. In manual data mode the list is
        // empty even when meters are set.
        public override List<IStiMeter> FetchAllMeters()
        {
            var meters = new List<IStiMeter>();

            if (DataMode == StiDataMode.UsingDataFields)
            {
                if (this.Values != null && this.Values.Count > 0)
                {
                    meters.AddRange(this.Values);
                }

                if (this.Arguments != null)
                {
                    meters.Add(this.Arguments);
                }

                if (this.Series != null)
                {
                    meters.Add(this.Series);
                }
            }
            
            return meters;
        }

        // Same order and mode rule as FetchAllMeters, but it also writes a key into each value
        // meter through StiKeyHelper.GetOrGeneratedKey, so calling it changes those meters.
        // Argument and series keys are left as they are.
        public override List<IStiMeter> GetMeters()
        {
            var meters = new List<IStiMeter>();

            if (DataMode == StiDataMode.UsingDataFields)
            {
                if (this.Values != null && this.Values.Count > 0)
                {
                    foreach (var item in Values)
                    {
                        item.Key = StiKeyHelper.GetOrGeneratedKey(item.Key);
                        meters.Add(item);
                    }
                }
                    
                if (Arguments != null)
                {
                    meters.Add(Arguments);
                }

                if (Series != null)
                {
                    meters.Add(Series);
                }
            }

            return meters;
        }
        #endregion

        #region Retrieval DataName
        /// <summary>
        /// Returns a list of document's data names.
        /// </summary>
        public override List<string> RetrieveUsedDataNames()
        {
            // Single meters are wrapped in one-item arrays so the same GetMany extension covers
            // them. Distinct makes a name shared by several meters appear once. Manual mode
            // returns an empty list.
            var list = new List<string>();

            if (DataMode == StiDataMode.UsingDataFields)
            {
                list.AddRange(this.Values.GetMany());
                list.AddRange(new[] { this.Arguments }.GetMany());
                list.AddRange(new[] { this.Series }.GetMany());
            }

            return list.Distinct().ToList();
        }
        #endregion

        #region IsDefined
        [Browsable(false)]
        public override bool IsDefined
        {
            get
            {
                // True when any meter is set, or in manual data mode even if the entered text is
                // empty.
                return (Values != null && Values.Count > 0) || Arguments != null || Series != null || DataMode == StiDataMode.ManuallyEnteringData;
            }
        }
        #endregion

        // Decides which slot a dropped cell fills. Example with Date, Amount, Region and Cost
        // dropped in turn: Date goes to Arguments, Amount becomes Values[0], Region becomes
        // Series, and Cost becomes Values[1]. A second date column replaces the argument rather
        // than adding a value.
        public void CreateNextMeter(IStiAppDataCell cell)
        {
            //a column of date type must be Argument
            var c = cell as StiDataColumn;
            if (c != null && c.IsDateType())
            {
                Arguments = StiMeterHelper.RangeSelector.GetArgument(cell);

                return;
            }
            
            // The first non-date cell always becomes a value. The series slot is filled only once
            // a value exists, and after that extra cells are appended as values.
            if (Values.Count == 0)
            {
                var valueMeter = StiMeterHelper.RangeSelector.GetValue(cell);

                Values.Add(valueMeter);
            }
            else if (Series == null)
            {
                Series = StiMeterHelper.RangeSelector.GetSeries(cell);
            }
            else
            {
                var valueMeter = StiMeterHelper.RangeSelector.GetValue(cell);

                Values.Add(valueMeter);
            }
        }

        #region IStiElementName
        public override int ToolboxPosition { get { return 330; } }

        public override string LocalizedName
        {
            get
            {
                return StiLocalization.Get("Components", "StiRangeSelector");
            }
        }
        #endregion

        #region Help
        public override string HelpUrl
        {
            get
            {
                return StiHelpProvider.Dashboard.DataFilteringRangeSelector;
            }
        }
        #endregion

        #region Methods
        // An empty or null NumericStep returns null without parsing. Otherwise the text is
        // evaluated with StiReportParser in this element's Report, and the result is converted by
        // TryToNullableDecimal.
        public decimal? GetNumericStep()
        {
            decimal? result = null;

            if (!string.IsNullOrEmpty(NumericStep))
                result = StiReportParser.Parse(NumericStep, this.Report, true).TryToNullableDecimal();

            return result;
        }
        #endregion

        #region Properties serialization
        // Starts as a blank meter rather than null, so the manual-mode slider meter is written on
        // save unless it is set to null.
        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiValueRangeSelectorMeter ManualDataSliderMeter { get; set; } = new StiValueRangeSelectorMeter();

        // Starts as an empty list. CreateNextMeter, ConvertFrom and GetValueMeter use it without a
        // null check, while save and the meter-fetching methods check for null first.
        [Browsable(false)]
        [StiSerializable(StiSerializationVisibility.List)]
        public List<StiValueRangeSelectorMeter> Values { get; set; } = new List<StiValueRangeSelectorMeter>();

        // Min, Max, InitialValue and InitialToValue are kept as strings defaulting to empty, and
        // each is written through AddPropertyStringNullOrEmpty.
        [StiSerializable]
        [Browsable(false)]
        [DefaultValue("")]
        public string Min { get; set; } = "";

        [StiSerializable]
        [Browsable(false)]
        [DefaultValue("")]
        public string Max { get; set; } = "";

        [StiSerializable]
        [Browsable(false)]
        [DefaultValue("")]
        public string InitialValue { get; set; } = "";

        [StiSerializable]
        [Browsable(false)]
        [DefaultValue("")]
        public string InitialToValue { get; set; } = "";

        // Shown in the RangeSelector property category, unlike the other string settings here,
        // which are hidden from the grid.
        [StiSerializable]
        [StiCategory("RangeSelector")]
        [DefaultValue("")]
        [StiOrder(120)]
        [StiPropertyLevel(StiLevel.Standard)]
        public string Group { get; set; } = "";

        [StiSerializable]
        [DefaultValue(StiElementStyleIdent.Auto)]
        [StiCategory("Appearance")]
        [StiPropertyLevel(StiLevel.Basic)]
        [TypeConverter(typeof(StiElementStyleConverter))]
        [Description("Specifies the visual style used to draw this component.")]
        [Editor("Stimulsoft.Dashboard.Design.Components.StiElementStyleEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        public StiElementStyleIdent Style { get; set; } = StiElementStyleIdent.Auto;

        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string CustomStyleName { get; set; } = "";

        // Defaults to Arial 8, matching the AddPropertyFontArial8 call used when saving.
        [StiSerializable]
        [StiCategory("Appearance")]
        public Font Font { get; set; } = new Font("Arial", 8F);

        // Transparent is both the initial value and the declared DefaultValue.
        [StiSerializable]
        [TypeConverter(typeof(StiExpressionStyleColorConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiExpressionStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [StiCategory("Appearance")]
        [StiOrder(110)]
        [StiPropertyLevel(StiLevel.Basic)]
        [StiExpressionAllowed]
        [DefaultValue(typeof(Color), "Transparent")]
        public Color ForeColor { get; set; } = Color.Transparent;

        // Each element gets its own shadow and corner-radius instances, and Clone copies them so
        // elements never share them.
        [StiSerializable]
        [StiCategory("Appearance")]
        public StiSimpleShadow Shadow { get; set; } = new StiSimpleShadow();

        [StiSerializable]
        [StiCategory("Appearance")]
        public StiCornerRadius CornerRadius { get; set; } = new StiCornerRadius(0);

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiDataFilterRule> DataFilters { get; set; } = new List<StiDataFilterRule>();

        // Include is the initial value and also the default passed to AddPropertyEnum when saving.
        [StiSerializable]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [StiCategory("Behavior")]
        [Description("Specifies the mode in which this element applies to the filter.")]
        [StiOrder(198)]
        [DefaultValue(StiFilterInclusionMode.Include)]
        public StiFilterInclusionMode InclusionMode { get; set; } = StiFilterInclusionMode.Include;

        // Initialised to the general format service, which SaveToJsonObject treats as the case not
        // to write.
        [Editor("Stimulsoft.Report.Components.TextFormats.Design.StiTextFormatEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(System.Drawing.Design.UITypeEditor))]
        [StiWpfEditor(StiWpfEditorType.TextFormat)]
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Behavior")]
        [StiOrder(480)]
        [StiPropertyLevel(StiLevel.Standard)]
        public virtual StiFormatService TextFormat { get; set; } = new StiGeneralFormatService();
        #endregion

        #region Constructors
        // The parameterless constructor delegates with an empty rectangle, so both constructors
        // reach the base constructor the same way.
        public StiRangeSelectorElement() : this(RectangleD.Empty)
        {
        }

        public StiRangeSelectorElement(RectangleD rect) : base(rect)
        {
        }
        #endregion
    }
}
#endregion
