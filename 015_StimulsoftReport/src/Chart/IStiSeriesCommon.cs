using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Context;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Represents the interface of a series with end values.
    /// </summary>
    public interface IStiRangeSeries
    {
        /// <summary>
        /// Parallel to the series values: each entry is the end value for the point at the same
        /// index; null entries mark missing ends.
        /// </summary>
        double?[] ValuesEnd { get; set; }

        /// <summary>
        /// Gets or sets the data column that supplies the end values.
        /// </summary>
        string ValueDataColumnEnd { get; set; }

        /// <summary>
        /// Gets or sets the expression that lists the end values.
        /// </summary>
        StiListOfValuesEndExpression ListOfValuesEnd { get; set; }
    }

    /// <summary>
    /// Represents an interface describing whether values in the area are rounded.
    /// </summary>
    public interface IStiRoundValuesArea
    {
        bool RoundValues { get; set; }
    }

    public interface IStiSeriesBorderThickness
    {
        /// <summary>
        /// Gets or sets the border thickness of the series elements.
        /// </summary>
        int BorderThickness { get; set; }
    }

    /// <summary>
    /// Represents the interface of an element of the series.
    /// </summary>
    public interface IStiSeriesElement
    {
        /// <summary>
        /// Gets or sets the index that identifies this element within its series.
        /// </summary>
        string ElementIndex { get; set; }

        bool IsSelected { get; set; }

        StiSeriesInteractionData Interaction { get; set; }

        IStiSeries Series { get; }

        /// <summary>
        /// Returns the key that identifies this element, for example when tracking selection.
        /// </summary>
        string GetHashKey();

        StiInteractionToolTipPointOptions GetToolTipPoint();
    }

    public interface IStiSeriesElementToolTip
    {
        string GetToolTip();
    }

    /// <summary>
    /// Represents the interface of the interaction options of the series.
    /// </summary>
    public interface IStiSeriesInteraction :
        ICloneable,
        IStiJsonReportObject
    {
        /// <summary>
        /// Gets or sets whether a click on the series opens a drill-down.
        /// </summary>
        bool DrillDownEnabled { get; set; }

        bool AllowSeries { get; set; }

        bool AllowSeriesElements { get; set; }
    }

    /// <summary>
    /// Represents the interface of the top N options of the series.
    /// </summary>
    public interface IStiSeriesTopN :
        ICloneable,
        IStiJsonReportObject,
        IStiDefault
    {
        /// <summary>
        /// With Mode set to None, Count and ShowOthers have no effect; Top or Bottom selects which
        /// end of the sorted values is kept.
        /// </summary>
        StiTopNMode Mode { get; set; }

        int Count { get; set; }

        /// <summary>
        /// When true, values beyond Count are combined into one element titled OthersText.
        /// </summary>
        bool ShowOthers { get; set; }

        string OthersText { get; set; }
    }

    public interface IStiShowNullsSeries
    {
        /// <summary>
        /// Gets or sets whether points with null values are drawn.
        /// </summary>
        bool ShowNulls { get; set; }
    }

    public interface IStiShowNullsSeriesAs
    {
        /// <summary>
        /// Gets or sets how null values are shown: as a gap, as zero, or joined by a line.
        /// </summary>
        StiShowEmptyCellsAs ShowNullsAs { get; set; }
    }

    public interface IStiShowZerosSeries
    {
        bool ShowZeros { get; set; }
    }

    public interface IStiShowZerosSeriesAs
    {
        /// <summary>
        /// Gets or sets how zero values are shown: as a gap, as zero, or joined by a line.
        /// </summary>
        StiShowEmptyCellsAs ShowZerosAs { get; set; }
    }
}
