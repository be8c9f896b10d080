/*
 * Numbers each kind of data slot a dashboard element can bind. StringEnumConverter writes these as
 * names in JSON, so renaming a member changes saved output. Values run from 1 to 74 with no gaps
 * and no member at 0, so default(StiMeterIdent) matches no ident.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Dashboard.Components
{
    // Defines the visualization objects available for data mapping.
    [JsonConverter(typeof(StringEnumConverter))]

    // Represents the visualization objects available for data mapping.
    public enum StiMeterIdent
    {
        /// <summary>
        /// Chart meters take 1 to 15, followed by gauge at 16 to 20, indicator at 21 to 23 and
        /// progress at 24 to 26.
        /// </summary>
        ArgumentChartMeter = 1,

        SeriesChartMeter = 2,

        SortByChartMeter = 3,

        ValueChartMeter = 4,

        StartValueChartMeter = 5,

        EndValueChartMeter = 6,

        OpenValueChartMeter = 7,

        CloseValueChartMeter = 8,

        LowValueChartMeter = 9,

        HighValueChartMeter = 10,

        WeightChartMeter = 11,

        XChartMeter = 12,

        YChartMeter = 13,

        IndicatorValueChartMeter = 14,

        IndicatorTitleChartMeter = 15,

        MaxGaugeMeter = 16,

        MinGaugeMeter = 17,

        SeriesGaugeMeter = 18,

        ValueGaugeMeter = 19,

        TargetGaugeMeter = 20,

        SeriesIndicatorMeter = 21,

        TargetIndicatorMeter = 22,

        ValueIndicatorMeter = 23,

        SeriesProgressMeter = 24,

        TargetProgressMeter = 25,

        ValueProgressMeter = 26,

        /// <summary>
        /// Map meters take 27 to 42, with the Gis ones at 33 to 36.
        /// </summary>
        LatitudeMapMeter = 27,

        LongitudeMapMeter = 28,

        LocationMapMeter = 29,

        LocationValueMapMeter = 30,

        LocationArgumentMapMeter = 31,

        LocationColorMapMeter = 32,

        GisMapMeter = 33,

        GisMapColorMeter = 34,

        GisMapLineSizeMeter = 35,

        GisMapDescriptionMeter = 36,

        KeyMapMeter = 37,

        GssMapMeter = 38,

        NameMapMeter = 39,

        ValueMapMeter = 40,

        GroupMapMeter = 41,

        ColorMapMeter = 42,

        /// <summary>
        /// Table columns take 43 to 49, and the matching cards columns take 50 to 56 in the same
        /// order.
        /// </summary>
        ColorScaleColumn = 43,

        DataBarsColumn = 44,

        DimensionColumn = 45,

        IndicatorColumn = 46,

        MeasureColumn = 47,

        SparklinesColumn = 48,

        BubbleColumn = 49,

        ColorScaleCardsColumn = 50,

        DataBarsCardsColumn = 51,

        DimensionCardsColumn = 52,

        IndicatorCardsColumn = 53,

        MeasureCardsColumn = 54,

        SparklinesCardsColumn = 55,

        BubbleCardsColumn = 56,

        /// <summary>
        /// Pivot parts take 57 to 59; list box, tree view and combo box keys and names take 60 to
        /// 65.
        /// </summary>
        PivotColumn = 57,

        PivotRow = 58,

        PivotSummary = 59,

        NameListBoxMeter = 60,

        KeyListBoxMeter = 61,

        KeyTreeViewMeter = 62,

        KeyTreeViewBoxMeter = 63,

        NameComboBoxMeter = 64,

        KeyComboBoxMeter = 65,

        ValueDatePickerMeter = 66,

        ValueNumberBoxMeter = 67,

        TextMeter = 68,

        TextMeasureMeter = 69,

        ImageMeter = 70,

        WebContentMeter = 71,

        /// <summary>
        /// The range selector meters close the list at 72 to 74.
        /// </summary>
        ArgumentRangeSelectorMeter = 72,

        ValueRangeSelectorMeter = 73,

        SeriesRangeSelectorMeter = 74
    }
}
