/*
 * Defines the gauge dashboard element. It holds up to three meters (value, series and target), a
 * list of colored ranges, the gauge's minimum and maximum, and appearance settings, and it turns
 * them into meter lists for the data engine and into a rendered gauge component. Data comes either
 * from the meters, when DataMode is UsingDataFields, or from manually entered text that is parsed
 * into a table; the meter-listing methods return nothing in the manual mode. SaveToJsonObject and
 * LoadFromJsonObject mirror each other for most properties. Loading appends to the existing rule
 * lists instead of replacing them. GetGaugeComponent reads cached data, runs the gauge builder and
 * returns a configured StiGauge only when exactly one iteration is produced.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Context.Animation;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Services;
using Stimulsoft.Dashboard;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Dashboard.Components.Helpers;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Interactions.Design;
using Stimulsoft.Dashboard.Render;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Dashboard.Visuals.Gauge;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Painters;
using System.Drawing.Design;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;

#nullable disable
namespace Stimulsoft.Dashboard.Components.Gauge
{
  // These attributes link the element to its export tool, painters, designers and visualizers
  // through type-name strings rather than type references. The StiContextTool attributes name the
  // designer and title interfaces as context tools.
  [StiExportTool("Stimulsoft.Dashboard.Export.Tools.StiGaugeElementExportTool, Stimulsoft.Dashboard.Export, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
  [StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiGaugeElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
  [StiWpfPainter("Stimulsoft.Dashboard.Drawing.Wpf.Painters.StiGaugeElementWpfPainter, Stimulsoft.Dashboard.Drawing.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
  [StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiGaugeElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
  [StiWpfDesigner("Stimulsoft.Dashboard.WpfDesign.Designers.StiGaugeElementWpfDesigner, Stimulsoft.Dashboard.WpfDesign, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
  [StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiGaugeElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
  [StiWpfVisualizer("Stimulsoft.Dashboard.Viewer.Wpf.Visualizers.StiGaugeElementWpfVisualizer, Stimulsoft.Dashboard.Viewer.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
  [StiContextTool(typeof (IStiComponentDesigner))]
  [StiContextTool(typeof (IStiTitleElement))]
  [StiServiceBitmap(typeof (StiElement), "Stimulsoft.Dashboard.Images.Toolbox.StiGauge.png")]
  public class StiGaugeElement : 
    StiElement,
    IStiGaugeElement,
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
    IStiNumberFormat,
    IStiElementLayout,
    IStiElementInteraction,
    IStiGlobalizationProvider,
    IStiShowBlanks
  {
    // Holds animations kept from an earlier render. It is hidden from the property grid and is not
    // written by SaveToJsonObject. The constructor resets it to a new empty list.
    [Browsable(false)]
    public List<StiAnimation> PreviousAnimations { get; set; } = new List<StiAnimation>();

    // Chooses where the gauge's data comes from. UsingDataFields, the default, makes
    // FetchAllMeters, GetMeters and RetrieveUsedDataNames work on the Value, Series and Target
    // meters. ManuallyEnteringData makes GetManuallyEnteredDataTable parse ManuallyEnteredData
    // instead.
    [DefaultValue(StiDataMode.UsingDataFields)]
    [StiSerializable]
    [Browsable(false)]
    [TypeConverter(typeof (StiEnumConverter))]
    public StiDataMode DataMode { get; set; }

    // Raw text of the manually entered data. It is read only through GetManuallyEnteredDataTable,
    // and only while DataMode is ManuallyEnteringData.
    [DefaultValue(null)]
    [StiSerializable]
    [Browsable(false)]
    public string ManuallyEnteredData { get; set; }

    // Returns null in every mode except ManuallyEnteringData. In that mode the parser receives the
    // raw text, the DateTimeMode flag and this element, and builds a gauge data table from them.
    public StiDataTable GetManuallyEnteredDataTable()
    {
      return this.DataMode != StiDataMode.ManuallyEnteringData ? (StiDataTable) null : StiManuallyEnteredDataParser.GetGaugeDataTable(this.ManuallyEnteredData, this.DateTimeMode, (IStiElement) this);
    }

    // Takes meters from another element of any kind so that a converted element keeps its
    // bindings. For the value slot a value meter is preferred and a measure meter is the fallback.
    // For the series slot a series meter is preferred and a dimension meter is the fallback. The
    // target slot accepts only a target meter. Each chosen meter is copied by saving it to JSON in
    // Report mode and loading that JSON into this element's own meter, so no meter object is
    // shared with the source.
    public void ConvertFrom(IStiElement element)
    {
      // The null-conditional calls below mean a null meter list leaves all three slots unchanged.
      List<IStiMeter> source = element.FetchAllMeters();
      StiMeter valueMeter = source?.FirstOrDefault<IStiMeter>((Func<IStiMeter, bool>) (m => m is IStiValueMeter)) as StiMeter ?? source?.FirstOrDefault<IStiMeter>((Func<IStiMeter, bool>) (m => m is IStiMeasureMeter)) as StiMeter;
      if (valueMeter != null)
      {
        // An existing Value meter is reused and overwritten from the JSON. A new one is created
        // only when the slot is empty. The Series and Target blocks below follow the same pattern.
        this.Value = this.Value ?? new StiValueGaugeMeter();
        this.Value.LoadFromJsonObject(valueMeter.SaveToJsonObject(StiJsonSaveMode.Report));
      }
      StiMeter seriesMeter = source?.FirstOrDefault<IStiMeter>((Func<IStiMeter, bool>) (m => m is IStiSeriesMeter)) as StiMeter ?? source?.FirstOrDefault<IStiMeter>((Func<IStiMeter, bool>) (m => m is IStiDimensionMeter)) as StiMeter;
      if (seriesMeter != null)
      {
        this.Series = this.Series ?? new StiSeriesGaugeMeter();
        this.Series.LoadFromJsonObject(seriesMeter.SaveToJsonObject(StiJsonSaveMode.Report));
      }
      StiMeter meter = source?.FirstOrDefault<IStiMeter>((Func<IStiMeter, bool>) (m => m is IStiTargetMeter)) as StiMeter;
      if (meter != null)
      {
        this.Target = this.Target ?? new StiTargetGaugeMeter();
        this.Target.LoadFromJsonObject(meter.SaveToJsonObject(StiJsonSaveMode.Report));
      }
      // An interaction that is already set is kept. A default gauge interaction is created only
      // when none exists, so converted elements never end up without one.
      if (this.DashboardInteraction != null)
        return;
      this.DashboardInteraction = (IStiDashboardInteraction) new StiGaugeDashboardInteraction();
    }

    [Browsable(false)]
    public StiElementLayout Layout { get; set; }

    // Returns the meters as they are stored, in the order Value, Series, Target, skipping empty
    // slots. Unlike GetMeters, it neither generates keys nor adds derived Min and Max meters. In
    // manual data mode the list is empty.
    public override List<IStiMeter> FetchAllMeters()
    {
      List<IStiMeter> allMeters = new List<IStiMeter>();
      if (this.DataMode == StiDataMode.UsingDataFields)
      {
        if (this.Value != null)
          allMeters.Add((IStiMeter) this.Value);
        if (this.Series != null)
          allMeters.Add((IStiMeter) this.Series);
        if (this.Target != null)
          allMeters.Add((IStiMeter) this.Target);
      }
      return allMeters;
    }

    // Builds the meter list the data engine queries. When CalculationMode is MinMax, the value
    // meter is followed by a Min meter and a Max meter whose expressions are the value expression
    // passed through ReplaceFunction with "Min" and "Max". With all three slots filled in MinMax
    // mode, the list holds five meters in the order Value, Min, Max, Series, Target. In other
    // calculation modes it holds three. In manual data mode it is empty.
    public override List<IStiMeter> GetMeters()
    {
      List<IStiMeter> meters = new List<IStiMeter>();
      if (this.DataMode == StiDataMode.UsingDataFields)
      {
        if (this.Value != null)
        {
          // The key is written back onto Value before the Min and Max meters copy it, so all three
          // meters carry the same key.
          this.Value.Key = StiKeyHelper.GetOrGeneratedKey(this.Value.Key);
          meters.Add((IStiMeter) this.Value);
          if (this.CalculationMode == StiGaugeCalculationMode.MinMax)
          {
            meters.Add((IStiMeter) new StiMinGaugeMeter()
            {
              Key = this.Value.Key,
              Expression = StiExpressionHelper.ReplaceFunction(this.Value.Expression, "Min")
            });
            meters.Add((IStiMeter) new StiMaxGaugeMeter()
            {
              Key = this.Value.Key,
              Expression = StiExpressionHelper.ReplaceFunction(this.Value.Expression, "Max")
            });
          }
        }
        if (this.Series != null)
          meters.Add((IStiMeter) this.Series);
        if (this.Target != null)
          meters.Add((IStiMeter) this.Target);
      }
      return meters;
    }

    public override List<string> RetrieveUsedDataNames()
    {
      // All three meters are passed even when some are null. In manual data mode the result is
      // null, not an empty list, so callers must handle null.
      return this.DataMode == StiDataMode.UsingDataFields ? StiUsedDataHelper.GetMany(new IStiMeter[] { (IStiMeter) this.Value, (IStiMeter) this.Series, (IStiMeter) this.Target }) : (List<string>) null;
    }

    [Browsable(false)]
    public override bool IsDefined
    {
      get
      {
        // The element counts as defined as soon as any meter slot is filled. In manual data mode
        // it counts as defined regardless of the meters and regardless of whether
        // ManuallyEnteredData holds any text.
        return this.Value != null || this.Series != null || this.Target != null || this.DataMode == StiDataMode.ManuallyEnteringData;
      }
    }

    // Starts from the base clone. Each meter, rule list, range list, format, title, interaction,
    // shadow, corner radius, label and target setting, and the font, is then replaced with the
    // result of its own Clone call, so the copy does not keep the original's instances for these
    // members.
    public override object Clone(bool cloneProperties)
    {
      StiGaugeElement element = base.Clone(cloneProperties) as StiGaugeElement;
      element.Value = this.Value?.Clone() as StiValueGaugeMeter;
      element.Series = this.Series?.Clone() as StiSeriesGaugeMeter;
      element.Target = this.Target?.Clone() as StiTargetGaugeMeter;
      // Each list is rebuilt by cloning its items one by one. Select on a null list would throw,
      // so these lists must be non-null when Clone is called.
      element.UserSorts = this.UserSorts.Select<StiDataSortRule, StiDataSortRule>((Func<StiDataSortRule, StiDataSortRule>) (c => c.Clone() as StiDataSortRule)).ToList<StiDataSortRule>();
      element.TransformActions = this.TransformActions.Select<StiDataActionRule, StiDataActionRule>((Func<StiDataActionRule, StiDataActionRule>) (c => c.Clone() as StiDataActionRule)).ToList<StiDataActionRule>();
      element.TransformFilters = this.TransformFilters.Select<StiDataFilterRule, StiDataFilterRule>((Func<StiDataFilterRule, StiDataFilterRule>) (c => c.Clone() as StiDataFilterRule)).ToList<StiDataFilterRule>();
      element.TransformSorts = this.TransformSorts.Select<StiDataSortRule, StiDataSortRule>((Func<StiDataSortRule, StiDataSortRule>) (c => c.Clone() as StiDataSortRule)).ToList<StiDataSortRule>();
      element.DataFilters = this.DataFilters.Select<StiDataFilterRule, StiDataFilterRule>((Func<StiDataFilterRule, StiDataFilterRule>) (c => c.Clone() as StiDataFilterRule)).ToList<StiDataFilterRule>();
      element.Ranges = this.Ranges.Select<StiGaugeRange, StiGaugeRange>((Func<StiGaugeRange, StiGaugeRange>) (c => c.Clone() as StiGaugeRange)).ToList<StiGaugeRange>();
      element.ValueFormat = this.ValueFormat?.Clone() as StiFormatService;
      element.Title = ((StiTitle) this.Title)?.Clone() as StiTitle;
      // The interaction is cloned through ICloneable. The result is then cast to
      // StiDashboardInteraction, so a clone of any other type ends up as null on the copy.
      element.DashboardInteraction = ((ICloneable) this.DashboardInteraction)?.Clone() as StiDashboardInteraction;
      element.Shadow = (StiSimpleShadow) this.Shadow?.Clone();
      element.CornerRadius = this.CornerRadius?.Clone() as StiCornerRadius;
      element.Labels = this.Labels?.Clone() as StiGaugeLabels;
      element.TargetSettings = this.TargetSettings.Clone() as StiGaugeTarget;
      element.Font = this.Font?.Clone() as System.Drawing.Font;
      return (object) element;
    }

    // Extends the base JSON with this element's settings. Most scalar properties are passed
    // together with their default value, which is the same default the property initializers use.
    // Only the string forms MinimumValue and MaximumValue are written; the decimal Minimum and
    // Maximum properties are not.
    public override JObject SaveToJsonObject(StiJsonSaveMode mode)
    {
      JObject jsonObject = base.SaveToJsonObject(mode);
      jsonObject.AddPropertyJObject(nameof (UserSorts), StiJsonReportObjectHelper.Serialize.JObjectCollection((IEnumerable<IStiJsonReportObject>) this.UserSorts, mode, false), false);
      jsonObject.AddPropertyJObject(nameof (TransformActions), StiJsonReportObjectHelper.Serialize.JObjectCollection((IEnumerable<IStiJsonReportObject>) this.TransformActions, mode, false), false);
      jsonObject.AddPropertyJObject(nameof (TransformFilters), StiJsonReportObjectHelper.Serialize.JObjectCollection((IEnumerable<IStiJsonReportObject>) this.TransformFilters, mode, false), false);
      jsonObject.AddPropertyJObject(nameof (TransformSorts), StiJsonReportObjectHelper.Serialize.JObjectCollection((IEnumerable<IStiJsonReportObject>) this.TransformSorts, mode, false), false);
      jsonObject.AddPropertyJObject(nameof (DataFilters), StiJsonReportObjectHelper.Serialize.JObjectCollection((IEnumerable<IStiJsonReportObject>) this.DataFilters, mode, false), false);
      jsonObject.AddPropertyJObject(nameof (Ranges), StiJsonReportObjectHelper.Serialize.JObjectCollection((IEnumerable<IStiJsonReportObject>) this.Ranges, mode, false), false);
      jsonObject.AddPropertyEnum(nameof (RangeType), (Enum) this.RangeType, (Enum) StiGaugeRangeType.NotSet);
      jsonObject.AddPropertyBool(nameof (DateTimeMode), this.DateTimeMode, false);
      jsonObject.AddPropertyBool(nameof (ShowBlanks), this.ShowBlanks, false);
      // The obsolete ShortValue flag is still written, with true as its default, so documents that
      // depend on it keep their meaning.
      jsonObject.AddPropertyBool("ShortValue", this.ShortValue, true);
      if (this.Labels != null)
        jsonObject.AddPropertyJObject("Labels", this.Labels.SaveToJsonObject(mode), false);
      if (this.TargetSettings != null)
        jsonObject.AddPropertyJObject("TargetSettings", this.TargetSettings.SaveToJsonObject(mode), false);
      // Minimum and maximum are stored as text with the defaults "0" and "100". GetMinimumValue
      // and GetMaximumValue parse the text later against the report.
      jsonObject.AddPropertyString(nameof (MinimumValue), this.MinimumValue, "0");
      jsonObject.AddPropertyString(nameof (MaximumValue), this.MaximumValue, "100");
      jsonObject.AddPropertyDateTime(nameof (MinimumDateTime), this.MinimumDateTime);
      jsonObject.AddPropertyDateTime(nameof (MaximumDateTime), this.MaximumDateTime);
      jsonObject.AddPropertyEnum(nameof (CalculationMode), (Enum) this.CalculationMode, (Enum) StiGaugeCalculationMode.MinMax);
      jsonObject.AddPropertyEnum(nameof (RangeMode), (Enum) this.RangeMode, (Enum) StiGaugeRangeMode.Automatically);
      jsonObject.AddPropertyEnum("Type", (Enum) this.Type, (Enum) StiGaugeType.Linear);
      // Only a StiGaugeDashboardInteraction is written. An interaction of any other type, or none,
      // produces no DashboardInteraction key.
      if (this.DashboardInteraction is StiGaugeDashboardInteraction dashboardInteraction)
        jsonObject.AddPropertyJObject("DashboardInteraction", dashboardInteraction.SaveToJsonObject(mode), false);
      if (this.Value != null)
        jsonObject.AddPropertyJObject("Value", this.Value.SaveToJsonObject(mode), false);
      if (this.Target != null)
        jsonObject.AddPropertyJObject("Target", this.Target.SaveToJsonObject(mode), false);
      if (this.Series != null)
        jsonObject.AddPropertyJObject("Series", this.Series.SaveToJsonObject(mode), false);
      if (this.Title != null)
        jsonObject.AddPropertyJObject("Title", ((StiTitle) this.Title).SaveToJsonObject(mode), false);
      jsonObject.AddPropertyEnum("DataMode", (Enum) this.DataMode, (Enum) StiDataMode.UsingDataFields);
      jsonObject.AddPropertyStringNullOrEmpty(nameof (ManuallyEnteredData), this.ManuallyEnteredData);
      jsonObject.AddPropertyEnum("Style", (Enum) this.Style, (Enum) StiElementStyleIdent.Office2013);
      jsonObject.AddPropertyStringNullOrEmpty(nameof (Group), this.Group);
      jsonObject.AddPropertyBool(nameof (CrossFiltering), this.CrossFiltering, true);
      jsonObject.AddPropertyStringNullOrEmpty("CustomStyleName", this.CustomStyleName);
      jsonObject.AddPropertyCornerRadius(nameof (CornerRadius), this.CornerRadius);
      jsonObject.AddPropertyShadow(nameof (Shadow), this.Shadow);
      jsonObject.AddPropertyColor(nameof (ForeColor), this.ForeColor, Color.Transparent);
      jsonObject.AddPropertyFontArial13(nameof (Font), this.Font);
      // ClickEvent is saved without a null check, so it must be non-null whenever the element is
      // saved.
      jsonObject.AddPropertyJObject(nameof (ClickEvent), this.ClickEvent.SaveToJsonObject(mode), false);
      if (this.ValueFormat != null)
        jsonObject.AddPropertyJObject(nameof (ValueFormat), this.ValueFormat.SaveToJsonObject(mode), false);
      return jsonObject;
    }

    // Applies the base loader first, then handles each known property by name and ignores unknown
    // names. Rule and range lists are appended to with AddRange, so loading into an element whose
    // lists already hold items leaves the old items in place. Labels and TargetSettings are loaded
    // into their existing instances, which must be non-null. Meters, title, layout and format are
    // replaced with new objects.
    public override void LoadFromJsonObject(JObject jObject)
    {
      base.LoadFromJsonObject(jObject);
      foreach (JProperty property in (IEnumerable<JProperty>) jObject.Properties())
      {
        switch (property.Name)
        {
          case "DashboardInteraction":
            // The loader may produce any interaction type. Only a gauge interaction is kept; any
            // other result sets DashboardInteraction to null.
            this.DashboardInteraction = StiDashboardInteractionLoader.LoadInteractionFromJsonObject((JObject) property.Value) is StiGaugeDashboardInteraction interactionFromJsonObject ? (IStiDashboardInteraction) interactionFromJsonObject : (IStiDashboardInteraction) null;
            continue;
          case "Labels":
            this.Labels.LoadFromJsonObject((JObject) property.Value);
            continue;
          case "TargetSettings":
            this.TargetSettings.LoadFromJsonObject((JObject) property.Value);
            continue;
          case "UserSorts":
            // Collections are stored as a JSON object whose property values are the individual
            // rules. The property names are ignored, and the rules are appended in document order.
            this.UserSorts.AddRange(((JObject) property.Value).Properties().Select<JProperty, StiDataSortRule>((Func<JProperty, StiDataSortRule>) (p => StiDataSortRule.LoadFromJson((JObject) p.Value))));
            continue;
          case "TransformActions":
            this.TransformActions.AddRange(((JObject) property.Value).Properties().Select<JProperty, StiDataActionRule>((Func<JProperty, StiDataActionRule>) (p => StiDataActionRule.LoadFromJson((JObject) p.Value))));
            continue;
          case "TransformFilters":
            this.TransformFilters.AddRange(((JObject) property.Value).Properties().Select<JProperty, StiDataFilterRule>((Func<JProperty, StiDataFilterRule>) (p => StiDataFilterRule.LoadFromJson((JObject) p.Value))));
            continue;
          case "TransformSorts":
            this.TransformSorts.AddRange(((JObject) property.Value).Properties().Select<JProperty, StiDataSortRule>((Func<JProperty, StiDataSortRule>) (p => StiDataSortRule.LoadFromJson((JObject) p.Value))));
            continue;
          case "DataFilters":
            this.DataFilters.AddRange(((JObject) property.Value).Properties().Select<JProperty, StiDataFilterRule>((Func<JProperty, StiDataFilterRule>) (p => StiDataFilterRule.LoadFromJson((JObject) p.Value))));
            continue;
          case "Ranges":
            this.Ranges.AddRange(((JObject) property.Value).Properties().Select<JProperty, StiGaugeRange>((Func<JProperty, StiGaugeRange>) (p => StiGaugeRange.LoadFromJson((JObject) p.Value))));
            continue;
          case "RangeType":
            this.RangeType = StiJsonReportObjectHelper.DeserializeEnum<StiGaugeRangeType>(property);
            continue;
          case "DateTimeMode":
            this.DateTimeMode = StiJsonReportObjectHelper.DeserializeBool(property);
            continue;
          case "ShortValue":
            this.ShortValue = StiJsonReportObjectHelper.DeserializeBool(property);
            continue;
          case "ShowBlanks":
            this.ShowBlanks = StiJsonReportObjectHelper.DeserializeBool(property);
            continue;
          case "Title":
            this.Title = (IStiTitle) StiTitle.CreateFromJsonObject((JObject) property.Value);
            continue;
          case "Layout":
            this.Layout = StiElementLayout.CreateFromJsonObject((JObject) property.Value, (IStiElement) this);
            continue;
          case "Value":
            // A meter JSON that loads as something other than a gauge value meter clears the slot
            // instead of keeping the previous Value. Target and Series are handled the same way.
            this.Value = !(StiMeterLoader.LoadFromJson((JObject) property.Value) is StiValueGaugeMeter loadedValue) ? (StiValueGaugeMeter) null : loadedValue;
            continue;
          case "Target":
            this.Target = !(StiMeterLoader.LoadFromJson((JObject) property.Value) is StiTargetGaugeMeter loadedTarget) ? (StiTargetGaugeMeter) null : loadedTarget;
            continue;
          // SaveToJsonObject does not write the Minimum and Maximum keys, but they are still
          // accepted here. They go through the decimal setters, which rewrite MinimumValue and
          // MaximumValue. If a document holds both Minimum and MinimumValue, whichever appears
          // later in the JSON wins.
          case "Minimum":
            this.Minimum = StiJsonReportObjectHelper.DeserializeDecimal(property);
            continue;
          case "Maximum":
            this.Maximum = StiJsonReportObjectHelper.DeserializeDecimal(property);
            continue;
          case "MinimumValue":
            this.MinimumValue = StiJsonReportObjectHelper.DeserializeString(property);
            continue;
          case "MaximumValue":
            this.MaximumValue = StiJsonReportObjectHelper.DeserializeString(property);
            continue;
          case "MinimumDateTime":
            this.MinimumDateTime = StiJsonReportObjectHelper.DeserializeDateTime(property);
            continue;
          case "MaximumDateTime":
            this.MaximumDateTime = StiJsonReportObjectHelper.DeserializeDateTime(property);
            continue;
          case "CalculationMode":
            this.CalculationMode = StiJsonReportObjectHelper.DeserializeEnum<StiGaugeCalculationMode>(property);
            continue;
          case "RangeMode":
            this.RangeMode = StiJsonReportObjectHelper.DeserializeEnum<StiGaugeRangeMode>(property);
            continue;
          case nameof (DataMode):
            this.DataMode = StiJsonReportObjectHelper.DeserializeEnum<StiDataMode>(property);
            continue;
          case nameof (ManuallyEnteredData):
            this.ManuallyEnteredData = StiJsonReportObjectHelper.DeserializeString(property);
            continue;
          case "Style":
            this.Style = StiJsonReportObjectHelper.DeserializeEnum<StiElementStyleIdent>(property);
            continue;
          case nameof (Group):
            this.Group = StiJsonReportObjectHelper.DeserializeString(property);
            continue;
          case nameof (CrossFiltering):
            this.CrossFiltering = StiJsonReportObjectHelper.DeserializeBool(property);
            continue;
          case "CustomStyleName":
            this.CustomStyleName = StiJsonReportObjectHelper.DeserializeString(property);
            continue;
          case "Type":
            this.Type = StiJsonReportObjectHelper.DeserializeEnum<StiGaugeType>(property);
            continue;
          case "Series":
            this.Series = !(StiMeterLoader.LoadFromJson((JObject) property.Value) is StiSeriesGaugeMeter loadedSeries) ? (StiSeriesGaugeMeter) null : loadedSeries;
            continue;
          case "ValueFormat":
            this.ValueFormat = StiFormatService.CreateFromJsonObject((JObject) property.Value);
            continue;
          case nameof (Shadow):
            this.Shadow = StiJsonReportObjectHelper.DeserializeSimpleShadow(property);
            continue;
          case nameof (CornerRadius):
            this.CornerRadius = StiJsonReportObjectHelper.DeserializeCornerRadius(property);
            continue;
          case nameof (ForeColor):
            this.ForeColor = StiJsonReportObjectHelper.DeserializeColor(property);
            continue;
          case nameof (Font):
            // The current Font is passed along with the JSON property so the deserializer has a
            // font to work from.
            this.Font = StiJsonReportObjectHelper.DeserializeFont(property, this.Font);
            continue;
          default:
            continue;
        }
      }
    }

    // A null cell clears the value slot. Otherwise the gauge meter helper builds a value meter
    // from the data cell, and that meter replaces the current one.
    public void AddValue(IStiAppDataCell cell)
    {
      this.Value = cell == null ? (StiValueGaugeMeter) null : StiMeterHelper.Gauge.GetValue(cell);
    }

    // The meter is cast with as, so a meter that is not a StiMeter reaches the helper as null.
    // Unlike the cell overload, this one has no null check of its own.
    public void AddValue(IStiMeter meter)
    {
      this.Value = StiMeterHelper.Gauge.GetValue(meter as StiMeter);
    }

    public void RemoveValue() => this.Value = (StiValueGaugeMeter) null;

    public IStiMeter GetValue() => (IStiMeter) this.Value;

    // Converts the given meter into a gauge value meter without assigning it to this element. A
    // null input returns null without calling the helper.
    public IStiMeter GetValue(IStiMeter meter)
    {
      return meter == null ? (IStiMeter) null : StiMeterHelper.Gauge.GetValue(meter as StiMeter);
    }

    // Replaces any existing value meter with an empty one whose expression is "Sum()".
    // CreateNewTarget does the same for the target slot.
    public void CreateNewValue()
    {
      this.Value = new StiValueGaugeMeter()
      {
        Expression = "Sum()"
      };
    }

    public void AddSeries(IStiAppDataCell cell)
    {
      this.Series = cell == null ? (StiSeriesGaugeMeter) null : StiMeterHelper.Gauge.GetSeries(cell);
    }

    public void AddSeries(IStiMeter meter)
    {
      this.Series = StiMeterHelper.Gauge.GetSeries(meter as StiMeter);
    }

    public void RemoveSeries() => this.Series = (StiSeriesGaugeMeter) null;

    public IStiMeter GetSeries() => (IStiMeter) this.Series;

    public IStiMeter GetSeries(IStiMeter meter)
    {
      return meter == null ? (IStiMeter) null : StiMeterHelper.Gauge.GetSeries(meter as StiMeter);
    }

    // Unlike the value and target slots, a new series meter gets no starting expression.
    public void CreateNewSeries() => this.Series = new StiSeriesGaugeMeter();

    public void AddTarget(IStiAppDataCell cell)
    {
      this.Target = cell == null ? (StiTargetGaugeMeter) null : StiMeterHelper.Gauge.GetTarget(cell);
    }

    public void AddTarget(IStiMeter meter)
    {
      this.Target = StiMeterHelper.Gauge.GetTarget(meter as StiMeter);
    }

    public void RemoveTarget() => this.Target = (StiTargetGaugeMeter) null;

    public IStiMeter GetTarget() => (IStiMeter) this.Target;

    public IStiMeter GetTarget(IStiMeter meter)
    {
      return meter == null ? (IStiMeter) null : StiMeterHelper.Gauge.GetTarget(meter as StiMeter);
    }

    public void CreateNewTarget()
    {
      this.Target = new StiTargetGaugeMeter()
      {
        Expression = "Sum()"
      };
    }

    [StiSerializable(StiSerializationVisibility.Class)]
    [DefaultValue(null)]
    [Browsable(false)]
    [Editor("Stimulsoft.Dashboard.Design.Components.StiElementEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof (UITypeEditor))]
    public StiValueGaugeMeter Value { get; set; }

    [StiSerializable(StiSerializationVisibility.Class)]
    [DefaultValue(null)]
    [Browsable(false)]
    public StiSeriesGaugeMeter Series { get; set; }

    [StiSerializable(StiSerializationVisibility.Class)]
    [DefaultValue(null)]
    [Browsable(false)]
    public StiTargetGaugeMeter Target { get; set; }

    // Decimal view of the text in MinimumValue. The getter converts the text with TryToDecimal.
    // The setter switches the thread culture to English while formatting and then restores the
    // previous culture, so the stored text does not depend on the user's culture. Maximum below
    // works the same way with MaximumValue.
    [Browsable(false)]
    public Decimal Minimum
    {
      get => StiValueHelper.TryToDecimal((object) this.MinimumValue);
      set
      {
        CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = StiCultureInfo.GetEN(false);
        this.MinimumValue = StiValueHelper.TryToString((object) value);
        Thread.CurrentThread.CurrentCulture = currentCulture;
      }
    }

    [Browsable(false)]
    public Decimal Maximum
    {
      get => StiValueHelper.TryToDecimal((object) this.MaximumValue);
      set
      {
        CultureInfo currentCulture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = StiCultureInfo.GetEN(false);
        this.MaximumValue = StiValueHelper.TryToString((object) value);
        Thread.CurrentThread.CurrentCulture = currentCulture;
      }
    }

    [DefaultValue(StiGaugeRangeType.NotSet)]
    [StiSerializable]
    [TypeConverter(typeof (StiEnumConverter))]
    [Browsable(false)]
    public StiGaugeRangeType RangeType { get; set; }

    [DefaultValue(StiGaugeType.Linear)]
    [StiSerializable]
    [TypeConverter(typeof (StiEnumConverter))]
    [Browsable(false)]
    public StiGaugeType Type { get; set; }

    [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof (UITypeEditor))]
    [DefaultValue(false)]
    [StiSerializable]
    [TypeConverter(typeof (StiBoolConverter))]
    [Browsable(false)]
    public bool DateTimeMode { get; set; }

    // Unlike the Minimum getter, which only converts the stored text, this parses MinimumValue
    // through the report parser with this element's report. GetMaximumValue below does the same
    // for MaximumValue.
    internal Decimal GetMinimumValue()
    {
      return StiReportParser.ParseDecimal(this.MinimumValue, (IStiReport) this.Report, true, (Dictionary<string, object>) null, true, true);
    }

    internal Decimal GetMaximumValue()
    {
      return StiReportParser.ParseDecimal(this.MaximumValue, (IStiReport) this.Report, true, (Dictionary<string, object>) null, true, true);
    }

    // Returns the drill-down target page only when the interaction's click action is
    // JumpToDrillDownPage and its page key is not empty. The page is found by comparing the key
    // with each report page's Guid. Every case without a match returns null, not an empty list.
    public override List<StiPage> GetNestedPages()
    {
      if (this.DashboardInteraction == null || this.DashboardInteraction.OnClick != StiInteractionOnClick.JumpToDrillDownPage)
        return (List<StiPage>) null;
      string drillDownPageKey = this.DashboardInteraction?.DrillDownPageKey;
      if (StiKeyHelper.IsEmptyKey(drillDownPageKey))
        return (List<StiPage>) null;
      StiPage stiPage = this.Report.Pages.ToList().FirstOrDefault<StiPage>((Func<StiPage, bool>) (p => p.Guid == drillDownPageKey));
      return stiPage == null ? (List<StiPage>) null : new List<StiPage>()
      {
        stiPage
      };
    }

    // Creates the element with an empty rectangle through the main constructor.
    public StiGaugeElement()
      : this(Stimulsoft.Base.Drawing.RectangleD.Empty)
    {
    }

    // Sets the title text to the localized component name and creates a default gauge interaction.
    // It also binds a new layout to this element and starts with an empty animation list.
    public StiGaugeElement(Stimulsoft.Base.Drawing.RectangleD rect)
      : base(rect)
    {
      this.Title.Text = this.LocalizedName;
      this.DashboardInteraction = (IStiDashboardInteraction) new StiGaugeDashboardInteraction();
      this.Layout = new StiElementLayout((IStiElement) this);
      this.PreviousAnimations = new List<StiAnimation>();
    }

    // Group name used for grouping elements. It is empty by default.
    [DefaultValue("")]
    [StiCategory("Gauge")]
    [StiSerializable]
    [StiOrder(106)]
    [StiPropertyLevel(StiLevel.Standard)]
    public string Group { get; set; } = "";

    [DefaultValue(true)]
    [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof (UITypeEditor))]
    [StiCategory("Gauge")]
    [StiSerializable]
    [StiOrder(104)]
    [StiPropertyLevel(StiLevel.Standard)]
    [TypeConverter(typeof (StiBoolConverter))]
    public bool CrossFiltering { get; set; } = true;

    [TypeConverter(typeof (StiTitleConverter))]
    [StiCategory("Behavior")]
    [StiSerializable(StiSerializationVisibility.Class)]
    [StiOrder(490)]
    public IStiTitle Title { get; set; } = (IStiTitle) new StiTitle();

    [Editor("Stimulsoft.Report.Design.Components.StiFontEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof (UITypeEditor))]
    [TypeConverter(typeof (StiExpressionFontConverter))]
    [StiCategory("Appearance")]
    [StiSerializable]
    [Description("The font used to display text in the component.")]
    [StiOrder(180)]
    public System.Drawing.Font Font { get; set; } = new System.Drawing.Font("Arial", 13f);

    // Internal font slot. It is not written by SaveToJsonObject and is not copied explicitly in
    // Clone.
    internal System.Drawing.Font CachedSmallFont { get; set; }

    // Reports the font as non-default when it is null or differs from regular Arial at 13 points
    // in name, size or style.
    private bool ShouldSerializeFont()
    {
      return this.Font == null || this.Font.Name != "Arial" || this.Font.SizeInPoints != 13f || this.Font.Style != default;
    }

    // Builds a new number format each time it is called, with one decimal digit and both the
    // DecimalDigits and Abbreviation state flags set. Each element gets its own instance, and
    // ShouldSerializeValueFormat compares against a fresh one with Equals.
    private static StiFormatService GetValueFormatDefault()
    {
      return new StiNumberFormatService()
      {
        DecimalDigits = 1,
        State = StiTextFormatState.DecimalDigits | StiTextFormatState.Abbreviation
      };
    }

    // A null ValueFormat counts as non-default, as does any format that does not equal the default
    // built above.
    private bool ShouldSerializeValueFormat()
    {
      return this.ValueFormat == null || !this.ValueFormat.Equals((object) StiGaugeElement.GetValueFormatDefault());
    }

    [Editor("Stimulsoft.Report.Components.TextFormats.Design.StiNumberFormatEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof (UITypeEditor))]
    [StiSerializable(StiSerializationVisibility.Class)]
    [StiCategory("Behavior")]
    [StiOrder(495)]
    [Description("Gets or sets the format of the text.")]
    [StiPropertyLevel(StiLevel.Standard)]
    public virtual StiFormatService ValueFormat { get; set; } = StiGaugeElement.GetValueFormatDefault();

    [Editor("Stimulsoft.Base.Drawing.Design.StiExpressionStyleColorEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof (UITypeEditor))]
    [TypeConverter(typeof (StiExpressionStyleColorConverter))]
    [StiSerializable]
    [StiCategory("Appearance")]
    [StiOrder(210)]
    [StiExpressionAllowed]
    [Description("The foreground color of this component, which is used to display text.")]
    [DefaultValue(typeof (Color), "Transparent")]
    public Color ForeColor { get; set; } = Color.Transparent;

    private bool ShouldSerializeForeColor() => this.ForeColor != Color.Transparent;

    // The setter raises a control refresh only when a different list instance is assigned. Adding
    // or removing sort rules in the existing list does not raise one. DataFilters follows the same
    // rule.
    [StiSerializable(StiSerializationVisibility.List)]
    [Browsable(false)]
    public List<StiDataSortRule> UserSorts
    {
      get => this.userSorts;
      set
      {
        if (this.userSorts == value)
          return;
        this.userSorts = value;
        this.InvokeRefreshControl(nameof (UserSorts));
      }
    }

    private List<StiDataSortRule> userSorts = new List<StiDataSortRule>();

    [StiSerializable(StiSerializationVisibility.List)]
    [Browsable(false)]
    public List<StiDataActionRule> TransformActions { get; set; } = new List<StiDataActionRule>();

    [Browsable(false)]
    [StiSerializable(StiSerializationVisibility.List)]
    public virtual List<StiDataFilterRule> TransformFilters { get; set; } = new List<StiDataFilterRule>();

    [Browsable(false)]
    [StiSerializable(StiSerializationVisibility.List)]
    public List<StiDataSortRule> TransformSorts { get; set; } = new List<StiDataSortRule>();

    // Returns true when any of the three transform lists is null or non-empty. DataFilters and
    // UserSorts are not considered. IsDefaultDataTransformation is the negation of this result.
    private bool ShouldSerializeDataTransformation()
    {
      return this.TransformActions == null || this.TransformActions.Any<StiDataActionRule>() || this.TransformFilters == null || this.TransformFilters.Any<StiDataFilterRule>() || this.TransformSorts == null || this.TransformSorts.Any<StiDataSortRule>();
    }

    public bool IsDefaultDataTransformation() => !this.ShouldSerializeDataTransformation();

    [Editor("Stimulsoft.Report.Components.Design.StiDataTransformationEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof (UITypeEditor))]
    [TypeConverter(typeof (StiDataTransformationConverter))]
    [StiCategory("Gauge")]
    [StiPropertyLevel(StiLevel.Standard)]
    [StiOrder(105)]
    public object DataTransformation { get; set; } = new object();

    [Browsable(false)]
    [StiSerializable(StiSerializationVisibility.List)]
    public virtual List<StiDataFilterRule> DataFilters
    {
      get => this.dataFilters;
      set
      {
        if (this.dataFilters == value)
          return;
        this.dataFilters = value;
        this.InvokeRefreshControl(nameof (DataFilters));
      }
    }

    private List<StiDataFilterRule> dataFilters = new List<StiDataFilterRule>();

    // Setting any style other than Custom clears CustomStyleName. Example: with CustomStyleName
    // set to "Blue" and Style set to Custom, assigning Office2013 empties the name and refreshes
    // the control.
    [DefaultValue(StiElementStyleIdent.Office2013)]
    [StiSerializable]
    [StiCategory("Appearance")]
    [Editor("Stimulsoft.Dashboard.Design.Components.StiElementStyleEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof (UITypeEditor))]
    [StiOrder(280)]
    [Description("Specifies the visual style used to draw this component.")]
    [StiPropertyLevel(StiLevel.Basic)]
    [TypeConverter(typeof (StiElementStyleConverter))]
    public StiElementStyleIdent Style
    {
      get => this.style;
      set
      {
        if (this.style == value)
          return;
        this.style = value;
        if (value != StiElementStyleIdent.Custom)
          this.CustomStyleName = string.Empty;
        this.InvokeRefreshControl(nameof (Style));
      }
    }

    private StiElementStyleIdent style = StiElementStyleIdent.Office2013;

    [Browsable(false)]
    [DefaultValue("")]
    [StiSerializable]
    public string CustomStyleName
    {
      get => this.customStyleName;
      set
      {
        if (!(this.customStyleName != value))
          return;
        this.customStyleName = value;
        // This writes the style field directly, not the Style property, so the Style setter does
        // not run and clear the name that was just assigned. A blank or whitespace name leaves the
        // current style unchanged.
        if (!string.IsNullOrWhiteSpace(value))
          this.style = StiElementStyleIdent.Custom;
        this.InvokeRefreshControl(nameof (CustomStyleName));
      }
    }

    private string customStyleName = "";

    // Only the "Title.Text" property is translatable. SetString silently ignores any other name,
    // while GetString throws ArgumentException for one.
    void IStiGlobalizationProvider.SetString(string propertyName, string value)
    {
      if (!(propertyName == "Title.Text"))
        return;
      this.Title.Text = value;
    }

    string IStiGlobalizationProvider.GetString(string propertyName)
    {
      if (propertyName == "Title.Text")
        return this.Title.Text;
      throw new ArgumentException("Property with name " + propertyName);
    }

    // The single name listed here must match the names accepted by SetString and GetString.
    string[] IStiGlobalizationProvider.GetAllStrings() => new string[1]
    {
      "Title.Text"
    };

    // Fixed position of the gauge in the toolbox ordering.
    public override int ToolboxPosition => 305;

    public override string LocalizedName
    {
      get => StiLocalization.Get("Components", "StiGauge");
    }

    public override string HelpUrl => StiHelpProvider.Dashboard.Gauge;

    [TypeConverter(typeof (StiDashboardInteractionConverter))]
    [StiSerializable(StiSerializationVisibility.Class)]
    [Browsable(false)]
    public virtual IStiDashboardInteraction DashboardInteraction { get; set; }

    // A null interaction counts as non-default. A non-null interaction must implement IStiDefault,
    // or the cast throws.
    private bool ShouldSerializeDashboardInteraction()
    {
      return this.DashboardInteraction == null || !((IStiDefault) this.DashboardInteraction).IsDefault;
    }

    // Adds the element font and the title font to the base list. Distinct then drops duplicates
    // according to StiFont's equality, so a title using the same font as the element is listed
    // once.
    public override List<StiFont> GetFonts()
    {
      List<StiFont> fonts = base.GetFonts();
      fonts.Add(new StiFont(this.Font));
      fonts.Add(new StiFont(((IStiFont) this.Title).Font));
      return fonts.Distinct<StiFont>().ToList<StiFont>();
    }

    [Description("Shadow settings of the component.")]
    [StiSerializable]
    [StiPropertyLevel(StiLevel.Standard)]
    [StiCategory("Appearance")]
    [StiOrder(269)]
    public StiSimpleShadow Shadow
    {
      get => this.shadow;
      set
      {
        if (this.shadow == value)
          return;
        this.shadow = value;
        this.InvokeRefreshControl(nameof (Shadow));
      }
    }

    // A default shadow object exists from construction. ShouldSerializeShadow treats both null and
    // a non-default shadow as worth saving.
    private StiSimpleShadow shadow = new StiSimpleShadow();

    private bool ShouldSerializeShadow() => this.Shadow == null || !this.Shadow.IsDefault;

    [StiSerializable]
    [StiPropertyLevel(StiLevel.Standard)]
    [StiCategory("Appearance")]
    [Description("Represents the value to which the corners are rounded (Top-Left, Top-Right, Bottom-Right, Bottom-Left).")]
    [StiOrder(150)]
    public StiCornerRadius CornerRadius
    {
      get => this.cornerRadius;
      set
      {
        if (this.cornerRadius == value)
          return;
        this.cornerRadius = value;
        this.InvokeRefreshControl(nameof (CornerRadius));
      }
    }

    // Corner radius starts at zero for all corners.
    private StiCornerRadius cornerRadius = new StiCornerRadius(0f);

    private bool ShouldSerializeCornerRadius() => this.CornerRadius == null || !this.CornerRadius.IsDefault;

    [StiSerializable]
    [StiCategory("Behavior")]
    [DefaultValue(false)]
    [StiPropertyLevel(StiLevel.Standard)]
    [StiOrder(445)]
    [TypeConverter(typeof (StiBoolConverter))]
    [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof (UITypeEditor))]
    public bool ShowBlanks { get; set; }

    // Same storage as the base Interaction. The override exists only to attach the interaction
    // editor and converter and to make the property browsable.
    [StiCategory("Behavior")]
    [StiPropertyLevel(StiLevel.Standard)]
    [StiOrder(205)]
    [StiSerializable(StiSerializationVisibility.Class)]
    [TypeConverter(typeof (StiDashboardInteractionConverter))]
    [Editor("Stimulsoft.Report.Components.Design.StiElementInteractionEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof (UITypeEditor))]
    [Browsable(true)]
    public override StiInteraction Interaction
    {
      get => base.Interaction;
      set => base.Interaction = value;
    }

    // Decides whether Interaction is serialized by checking DashboardInteraction, with the same
    // test as ShouldSerializeDashboardInteraction.
    private bool ShouldSerializeInteraction()
    {
      return this.DashboardInteraction == null || !((IStiDefault) this.DashboardInteraction).IsDefault;
    }

    // Marked obsolete in favor of ValueFormat, but SaveToJsonObject and LoadFromJsonObject still
    // write and read it.
    [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof (UITypeEditor))]
    [StiSerializable]
    [Browsable(false)]
    [DefaultValue(true)]
    [TypeConverter(typeof (StiBoolConverter))]
    [Obsolete("ShortValue property is obsolete. Please use ValueFormat property.")]
    public bool ShortValue { get; set; } = true;

    [Description("The settings of the gauge labels.")]
    [StiSerializable(StiSerializationVisibility.Class)]
    [StiPropertyLevel(StiLevel.Standard)]
    [StiCategory("Gauge")]
    [StiOrder(108)]
    public StiGaugeLabels Labels { get; set; } = new StiGaugeLabels();

    private bool ShouldSerializeLabels() => this.Labels == null || !this.Labels.IsDefault;

    // TargetSettings is loaded into its existing instance in LoadFromJsonObject and cloned without
    // a null check, so it is expected to stay non-null.
    [Description("Gets or sets settings of the gauge labels.")]
    [StiCategory("Gauge")]
    [StiPropertyLevel(StiLevel.Standard)]
    [StiOrder(108)]
    [StiSerializable(StiSerializationVisibility.Class)]
    public StiGaugeTarget TargetSettings { get; set; } = new StiGaugeTarget();

    private bool ShouldSerializeTargetSettings() => this.TargetSettings == null || !this.TargetSettings.IsDefault;

    // Stored as text and read as a number only through Minimum or GetMinimumValue. The default
    // range "0" to "100" matches the boundaries used by CreatedDefaultRanges.
    [Browsable(false)]
    [DefaultValue("0")]
    [StiSerializable]
    public string MinimumValue { get; set; } = "0";

    [Browsable(false)]
    [DefaultValue("100")]
    [StiSerializable]
    public string MaximumValue { get; set; } = "100";

    // Starts at the current time when the element is created. MaximumDateTime starts one year
    // later, so two elements created at different moments get different defaults.
    [Browsable(false)]
    [DefaultValue(0.0)]
    [StiSerializable]
    public DateTime MinimumDateTime { get; set; } = DateTime.Now;

    [StiSerializable]
    [DefaultValue(100.0)]
    [Browsable(false)]
    public DateTime MaximumDateTime { get; set; } = DateTime.Now.AddYears(1);

    // MinMax is the default, so GetMeters adds the derived Min and Max meters unless another mode
    // is chosen.
    [DefaultValue(StiGaugeCalculationMode.MinMax)]
    [StiSerializable]
    [Browsable(false)]
    [TypeConverter(typeof (StiEnumConverter))]
    public StiGaugeCalculationMode CalculationMode { get; set; } = StiGaugeCalculationMode.MinMax;

    [DefaultValue(StiGaugeRangeMode.Automatically)]
    [StiSerializable]
    [Browsable(false)]
    [TypeConverter(typeof (StiEnumConverter))]
    public StiGaugeRangeMode RangeMode { get; set; } = StiGaugeRangeMode.Automatically;

    [StiSerializable(StiSerializationVisibility.List)]
    [Browsable(false)]
    public virtual List<StiGaugeRange> Ranges { get; set; } = new List<StiGaugeRange>();

    // Picks the first of Green, Yellow and Red that no range uses yet, and falls back to Orange.
    // Example: with Green and Yellow already used, the result is Red; with no ranges at all, All
    // is true for Green, so the result is Green.
    private Color GetPreferedColor()
    {
      if (this.Ranges.All<StiGaugeRange>((Func<StiGaugeRange, bool>) (r => r.Color != Color.Green)))
        return Color.Green;
      if (this.Ranges.All<StiGaugeRange>((Func<StiGaugeRange, bool>) (r => r.Color != Color.Yellow)))
        return Color.Yellow;
      return this.Ranges.All<StiGaugeRange>((Func<StiGaugeRange, bool>) (r => r.Color != Color.Red)) ? Color.Red : Color.Orange;
    }

    // Appends a new range colored by GetPreferedColor and returns the same instance, so the caller
    // can set its bounds on it.
    public IStiGaugeRange AddRange()
    {
      StiGaugeRange stiGaugeRange = new StiGaugeRange()
      {
        Color = this.GetPreferedColor()
      };
      this.Ranges.Add(stiGaugeRange);
      return (IStiGaugeRange) stiGaugeRange;
    }

    // An index at or beyond the end of the list is ignored instead of raising an error.
    public void RemoveRange(int index)
    {
      if (index >= this.Ranges.Count)
        return;
      this.Ranges.RemoveAt(index);
    }

    // Replaces all ranges with three bands: red from 0 to 33, yellow from 33 to 66 and green from
    // 66 to 100. The bounds are given as text, like MinimumValue and MaximumValue.
    public void CreatedDefaultRanges()
    {
      this.Ranges.Clear();
      this.Ranges.Add(new StiGaugeRange(Color.Red, "0", "33"));
      this.Ranges.Add(new StiGaugeRange(Color.Yellow, "33", "66"));
      this.Ranges.Add(new StiGaugeRange(Color.Green, "66", "100"));
    }

    // Returns a new list, so adding or removing items does not change Ranges. The range objects
    // themselves are the same instances.
    public List<IStiGaugeRange> GetRanges()
    {
      List<IStiGaugeRange> ranges = new List<IStiGaugeRange>();
      ranges.AddRange((IEnumerable<IStiGaugeRange>) this.Ranges);
      return ranges;
    }

    // Reads the element's data through the data cache and renders it with the gauge builder, using
    // the given size or the element's own size. When the builder yields anything other than
    // exactly one iteration, a blank StiGauge is returned with no report, page, name or rectangle
    // assigned.
    public StiGauge GetGaugeComponent(SizeD? size = null)
    {
      StiDataTable dataTable = StiElementDataCache.GetOrCreate((IStiElement) this, StiDataRequestOption.Data);
      IEnumerable<StiGaugeIteration> renderedGauges = new StiGaugeElementBuilder().Render(this, size ?? ((StiElement) this).ClientRectangle.Size, dataTable);
      StiGauge gaugeComponent = new StiGauge();
      if (renderedGauges.Count<StiGaugeIteration>() != 1)
        return gaugeComponent;
      gaugeComponent = renderedGauges.FirstOrDefault<StiGaugeIteration>().Gauge;
      gaugeComponent.Report = this.Report;
      gaugeComponent.Page = this.Page;
      gaugeComponent.Name = this.Name + "_Content";
      // With an explicit size the gauge is placed at the origin with that size. Otherwise it takes
      // the element's own client rectangle.
      gaugeComponent.ClientRectangle = size.HasValue ? new Stimulsoft.Base.Drawing.RectangleD(new PointD(0.0, 0.0), size.Value) : this.ClientRectangle;
      // The gauge background is a solid brush in the element's BackColor.
      gaugeComponent.Brush = (StiBrush) new StiSolidBrush(this.BackColor);
      return gaugeComponent;
    }
  }
}
