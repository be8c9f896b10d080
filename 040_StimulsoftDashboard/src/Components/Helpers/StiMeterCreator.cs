/*
 * Turns a meter identifier, given either as an enum value or as its name, into a new instance of
 * the matching concrete meter type. The string overload parses the name and returns null when it
 * is empty or unknown, then hands the parsed value to the enum overload. The enum overload is one
 * switch expression that maps each listed identifier to its own class, grouped by blank lines into
 * families for charts, combo boxes, gauges, indicators, list boxes, maps, pivots, progress,
 * tables, cards, tree views, pickers, range selectors and text, image and web content. Any
 * identifier without an arm makes the enum overload throw, so callers that pass strings must check
 * for null, while callers that pass enum values must expect an exception. Both JSON loaders in
 * this document go through the string overload.
 */
using System;
using Stimulsoft.Dashboard.Components.Helpers;
using Stimulsoft.Dashboard.Components.RangeSelector;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Dashboard.Components.OnlineMap;
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Dashboard.Components.Gauge;
using Stimulsoft.Dashboard.Components.RegionMap;
using Stimulsoft.Dashboard.Components.ComboBox;
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Components.Cards;
using Stimulsoft.Dashboard.Components.DatePicker;
using Stimulsoft.Dashboard.Components.TreeView;
using Stimulsoft.Dashboard.Components.TreeViewBox;
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Dashboard.Components.Text;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Dashboard.Components.Helpers
{
    /// <summary>
    /// Has no fields, and every successful call constructs a new object, so callers never share a
    /// meter instance through this class.
    /// </summary>
    internal static class StiMeterCreator
    {
        /// <summary>
        /// Returns null instead of throwing when the name cannot be resolved, which lets the JSON
        /// loaders skip meters with an unknown or missing identifier.
        /// </summary>
        public static StiMeter New(string identName)
        {
            // Returns early for null or empty input, so such input never reaches the parse.
            if (string.IsNullOrEmpty(identName)) return null;
            // Parsing ignores case, so "valuechartmeter" resolves to ValueChartMeter.
            // Enum.TryParse also accepts numeric strings. A number that is not a defined member
            // still parses, gets past this check and then reaches the throwing default arm of the
            // enum overload.
            if (!Enum.TryParse(identName, true, out StiMeterIdent ident)) return null;

            // Everything past this point follows the enum overload's rules, including its
            // exception for identifiers that have no arm.
            return New(ident);
        }

        /// <summary>
        /// Never returns null. Each listed identifier yields a freshly constructed meter, and every
        /// other value throws StiTypeNotRecognizedException carrying that identifier.
        /// </summary>
        public static StiMeter New(StiMeterIdent ident)
        {
            // Each arm calls a parameterless constructor. A new StiMeterIdent member needs its own
            // arm here, or loading a meter with that identifier fails at run time with the
            // exception below.
            return ident switch
            {
                StiMeterIdent.ArgumentChartMeter => new StiArgumentChartMeter(),
                StiMeterIdent.SeriesChartMeter => new StiSeriesChartMeter(),
                StiMeterIdent.SortByChartMeter => new StiSortByChartMeter(),
                StiMeterIdent.ValueChartMeter => new StiValueChartMeter(),
                StiMeterIdent.StartValueChartMeter => new StiStartValueChartMeter(),
                StiMeterIdent.EndValueChartMeter => new StiEndValueChartMeter(),
                StiMeterIdent.OpenValueChartMeter => new StiOpenValueChartMeter(),
                StiMeterIdent.CloseValueChartMeter => new StiCloseValueChartMeter(),
                StiMeterIdent.LowValueChartMeter => new StiLowValueChartMeter(),
                StiMeterIdent.HighValueChartMeter => new StiHighValueChartMeter(),
                StiMeterIdent.WeightChartMeter => new StiWeightChartMeter(),
                StiMeterIdent.XChartMeter => new StiXChartMeter(),
                StiMeterIdent.YChartMeter => new StiYChartMeter(),
                StiMeterIdent.IndicatorValueChartMeter => new StiIndicatorValueChartMeter(),

                StiMeterIdent.KeyComboBoxMeter => new StiKeyComboBoxMeter(),
                StiMeterIdent.NameComboBoxMeter => new StiNameComboBoxMeter(),

                StiMeterIdent.MaxGaugeMeter => new StiMaxGaugeMeter(),
                StiMeterIdent.MinGaugeMeter => new StiMinGaugeMeter(),
                StiMeterIdent.SeriesGaugeMeter => new StiSeriesGaugeMeter(),
                StiMeterIdent.ValueGaugeMeter => new StiValueGaugeMeter(),
                StiMeterIdent.TargetGaugeMeter => new StiTargetGaugeMeter(),

                StiMeterIdent.SeriesIndicatorMeter => new StiSeriesIndicatorMeter(),
                StiMeterIdent.TargetIndicatorMeter => new StiTargetIndicatorMeter(),
                StiMeterIdent.ValueIndicatorMeter => new StiValueIndicatorMeter(),

                StiMeterIdent.KeyListBoxMeter => new StiKeyListBoxMeter(),
                StiMeterIdent.NameListBoxMeter => new StiNameListBoxMeter(),
                
                StiMeterIdent.LatitudeMapMeter => new StiLatitudeMapMeter(),
                StiMeterIdent.LongitudeMapMeter => new StiLongitudeMapMeter(),
                StiMeterIdent.LocationMapMeter => new StiLocationMapMeter(),
                StiMeterIdent.LocationValueMapMeter => new StiLocationValueMapMeter(),
                StiMeterIdent.GisMapMeter => new StiGisMapMeter(),
                StiMeterIdent.LocationColorMapMeter => new StiLocationColorMapMeter(),
                StiMeterIdent.LocationArgumentMapMeter => new StiLocationArgumentMapMeter(),
                StiMeterIdent.GisMapColorMeter => new StiGisMapColorMeter(),
                StiMeterIdent.GisMapLineSizeMeter => new StiGisMapLineSizeMeter(),
                StiMeterIdent.GisMapDescriptionMeter => new StiGisMapDescriptionMeter(),

                StiMeterIdent.KeyMapMeter => new StiKeyMapMeter(),
                StiMeterIdent.NameMapMeter => new StiNameMapMeter(),
                StiMeterIdent.GroupMapMeter => new StiGroupMapMeter(),
                StiMeterIdent.ColorMapMeter => new StiColorMapMeter(),
                StiMeterIdent.ValueMapMeter => new StiValueMapMeter(),

                StiMeterIdent.PivotColumn => new StiPivotColumn(),
                StiMeterIdent.PivotRow => new StiPivotRow(),
                StiMeterIdent.PivotSummary => new StiPivotSummary(),

                StiMeterIdent.SeriesProgressMeter => new StiSeriesProgressMeter(),
                StiMeterIdent.TargetProgressMeter => new StiTargetProgressMeter(),
                StiMeterIdent.ValueProgressMeter => new StiValueProgressMeter(),

                StiMeterIdent.ColorScaleColumn => new StiColorScaleColumn(),
                StiMeterIdent.DataBarsColumn => new StiDataBarsColumn(),
                StiMeterIdent.DimensionColumn => new StiDimensionColumn(),
                StiMeterIdent.IndicatorColumn => new StiIndicatorColumn(),
                StiMeterIdent.MeasureColumn => new StiMeasureColumn(),
                StiMeterIdent.SparklinesColumn => new StiSparklinesColumn(),
                StiMeterIdent.BubbleColumn => new StiBubbleColumn(),

                StiMeterIdent.ColorScaleCardsColumn => new StiColorScaleCardsColumn(),
                StiMeterIdent.DataBarsCardsColumn => new StiDataBarsCardsColumn(),
                StiMeterIdent.DimensionCardsColumn => new StiDimensionCardsColumn(),
                StiMeterIdent.IndicatorCardsColumn => new StiIndicatorCardsColumn(),
                StiMeterIdent.MeasureCardsColumn => new StiMeasureCardsColumn(),
                StiMeterIdent.SparklinesCardsColumn => new StiSparklinesCardsColumn(),
                StiMeterIdent.BubbleCardsColumn => new StiBubbleCardsColumn(),

                StiMeterIdent.KeyTreeViewMeter => new StiKeyTreeViewMeter(),
                StiMeterIdent.KeyTreeViewBoxMeter => new StiKeyTreeViewBoxMeter(),

                StiMeterIdent.ValueDatePickerMeter => new StiValueDatePickerMeter(),
                StiMeterIdent.ValueNumberBoxMeter => new StiValueNumberBoxMeter(),

                StiMeterIdent.ValueRangeSelectorMeter => new StiValueRangeSelectorMeter(),
                StiMeterIdent.SeriesRangeSelectorMeter => new StiSeriesRangeSelectorMeter(),
                StiMeterIdent.ArgumentRangeSelectorMeter => new StiArgumentRangeSelectorMeter(),

                StiMeterIdent.TextMeter => new StiTextMeter(),
                StiMeterIdent.TextMeasureMeter => new StiTextMeasureMeter(),
                StiMeterIdent.ImageMeter => new StiImageMeter(),
                StiMeterIdent.WebContentMeter => new DorlaRelContentMeter(),

                _ => throw new Stimulsoft.Data.Exceptions.StiTypeNotRecognizedException(ident)
            };
        }
    }
}
