/*
 * Maps chart label positions to and from the display text shown in a property grid, and supplies
 * the positions each chart kind may offer. ConvertTo and ConvertFrom route through the two static
 * mapping methods only while StiPropertyGridOptions.Localizable is set; otherwise they defer to
 * the base enum converter. GetStandardValues takes its list from GetAcceptableValues, which reads
 * the selected StiChartLabels from the descriptor context and picks a fixed list by chart kind.
 * Both mapping directions call Loc with the same keys, so a caption produced by one is matched by
 * the other as long as Loc returns the same text for a key.
 */
using System;
using Stimulsoft.Base.Design;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Report.Dashboard;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace Stimulsoft.Base.Localization
{
    /// <summary>
    /// Type converter for StiChartLabelsPosition that shows localized captions instead of raw enum
    /// names in the property grid.
    /// </summary>
    public class StiChartLabelsPositionConverter : StiEnumConverter
    {
        #region Methods
        /// <summary>
        /// Resolves each position to its localized caption. Some positions reuse generic main texts
        /// or legend alignment enum texts instead of chart-specific keys, and values outside the
        /// listed cases get the None caption.
        /// </summary>
        public static string ConvertPositionToString(StiChartLabelsPosition value)
        {
            switch (value)
            {
                case StiChartLabelsPosition.None:
                    return Loc.Get("Chart", "LabelsNone");

                case StiChartLabelsPosition.Center:
                    return Loc.Get("Chart", "LabelsCenter");

                case StiChartLabelsPosition.InsideBase:
                    return Loc.Get("Chart", "LabelsInsideBase");

                case StiChartLabelsPosition.InsideEnd:
                    return Loc.Get("Chart", "LabelsInsideEnd");

                case StiChartLabelsPosition.Left:
                    return Loc.GetMain("Left");

                case StiChartLabelsPosition.Outside:
                    return Loc.Get("Chart", "LabelsOutside");

                case StiChartLabelsPosition.OutsideBase:
                    return Loc.Get("Chart", "LabelsOutsideBase");

                case StiChartLabelsPosition.OutsideEnd:
                    return Loc.Get("Chart", "LabelsOutsideEnd");

                case StiChartLabelsPosition.OutsideLeft:
                    return Loc.GetEnum("StiLegendHorAlignmentLeftOutside");

                case StiChartLabelsPosition.OutsideRight:
                    return Loc.GetEnum("StiLegendHorAlignmentRightOutside");

                case StiChartLabelsPosition.Right:
                    return Loc.GetMain("Right");

                case StiChartLabelsPosition.TwoColumns:
                    return Loc.Get("Chart", "LabelsTwoColumns");

                case StiChartLabelsPosition.Value:
                    return Loc.GetMain("Value");

                case StiChartLabelsPosition.Total:
                    return Loc.GetMain("Total");
                default:
                    return Loc.Get("Chart", "LabelsNone");
            }
        }

        /// <summary>
        /// Reverse of ConvertPositionToString: compares the input with each caption in turn and
        /// returns the first match, so if two keys localize to the same text the earlier check
        /// wins. Text that matches nothing, null included, yields None instead of an error.
        /// </summary>
        public static StiChartLabelsPosition ConvertStringToPosition(string value)
        {
            if (value == Loc.Get("Chart", "LabelsNone")) return StiChartLabelsPosition.None;
            if (value == Loc.Get("Chart", "LabelsCenter")) return StiChartLabelsPosition.Center;
            if (value == Loc.Get("Chart", "LabelsInsideBase")) return StiChartLabelsPosition.InsideBase;
            if (value == Loc.Get("Chart", "LabelsInsideEnd")) return StiChartLabelsPosition.InsideEnd;
            if (value == Loc.GetMain("Left")) return StiChartLabelsPosition.Left;
            if (value == Loc.Get("Chart", "LabelsOutside")) return StiChartLabelsPosition.Outside;
            if (value == Loc.Get("Chart", "LabelsOutsideBase")) return StiChartLabelsPosition.OutsideBase;
            if (value == Loc.Get("Chart", "LabelsOutsideEnd")) return StiChartLabelsPosition.OutsideEnd;
            if (value == Loc.GetEnum("StiLegendHorAlignmentLeftOutside")) return StiChartLabelsPosition.OutsideLeft;
            if (value == Loc.GetEnum("StiLegendHorAlignmentRightOutside")) return StiChartLabelsPosition.OutsideRight;
            if (value == Loc.GetMain("Right")) return StiChartLabelsPosition.Right;
            if (value == Loc.Get("Chart", "LabelsTwoColumns")) return StiChartLabelsPosition.TwoColumns;
            if (value == Loc.GetMain("Value")) return StiChartLabelsPosition.Value;
            if (value == Loc.GetMain("Total")) return StiChartLabelsPosition.Total;
            return StiChartLabelsPosition.None;
        }
        #endregion Methods

        #region override
        /// <summary>
        /// Only strings are handled here; other source types go straight to the base converter.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                try
                {
                    // In localizable mode the caption lookup has no throwing branch, so unknown
                    // text becomes None rather than failing.
                    if (StiPropertyGridOptions.Localizable)
                        return ConvertStringToPosition((string)value);
                    else
                        return base.ConvertFrom(context, culture, value);
                }
                catch
                {
                    // A failure from either path surfaces as a plain Exception carrying this
                    // message text.
                    throw new Exception("ConvertInvalidPrimitive");
                }
            }

            else
                return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Produces the localized caption only when all three hold: the target is string, the value
        /// really is a StiChartLabelsPosition, and the grid is in localizable mode. Everything
        /// else, including other value types, goes to the base converter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Checked before any comparison, so a null target never reaches the base converter.
            if (destinationType == null)
                throw new ArgumentNullException("destinationType");

            if ((destinationType == typeof(string)) && (value is StiChartLabelsPosition) && StiPropertyGridOptions.Localizable)
            {
                return ConvertPositionToString((StiChartLabelsPosition)value);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Passing false keeps the standard-values drop-down to enum values only, without the
            // "-" separator strings.
            return new StandardValuesCollection(GetAcceptableValues(context, false));
        }

        /// <summary>
        /// Builds the positions a chart element accepts, in display order. With withSeparators
        /// true, "-" strings are inserted between groups, so the list then mixes enum values and
        /// strings. An empty list comes back when the context, its instance or the resolved labels
        /// object is missing.
        /// </summary>
        public static ArrayList GetAcceptableValues(ITypeDescriptorContext context, bool withSeparators)
        {
            // Capacity 14 equals the longest list: a stacked axis-area chart with separators gives
            // None, "-", six inside/outside positions, "-", Left, Value, Right, "-", Total.
            var list = new ArrayList(14);
            if (context != null && context.Instance != null)
            {
                var labels = context.Instance as StiChartLabels;
                // With several objects selected the instance is an array, and only its first
                // element decides the list; a first element that is not StiChartLabels leaves
                // labels null and the list empty.
                if (labels == null && context.Instance is Array arr)
                    labels = arr.GetValue(0) as StiChartLabels;

                if (labels != null)
                {
                    var element = labels.Element;

                    // The chart kinds are tested in this order and only the first true one
                    // applies, so an element reporting more than one kind gets the earlier list.
                    if (element.IsAxisAreaChart)
                    {
                        list.Add(StiChartLabelsPosition.None);
                        if (withSeparators) list.Add("-");

                        list.Add(StiChartLabelsPosition.InsideEnd);
                        list.Add(StiChartLabelsPosition.InsideBase);
                        list.Add(StiChartLabelsPosition.Center);
                        list.Add(StiChartLabelsPosition.OutsideEnd);
                        list.Add(StiChartLabelsPosition.OutsideBase);
                        list.Add(StiChartLabelsPosition.Outside);
                        if (withSeparators) list.Add("-");

                        list.Add(StiChartLabelsPosition.Left);
                        list.Add(StiChartLabelsPosition.Value);
                        list.Add(StiChartLabelsPosition.Right);

                        // Total is offered only for stacked axis charts, after its own separator;
                        // without separators such a chart yields 11 entries.
                        if (element.IsStackedChart)
                        {
                            if (withSeparators) list.Add("-");
                            list.Add(StiChartLabelsPosition.Total);
                        }
                    }

                    else if (element.IsWaterfallChart)
                    {
                        // Waterfall charts get the same six inside/outside positions as axis
                        // charts but none of the side or total entries.
                        list.Add(StiChartLabelsPosition.None);
                        if (withSeparators) list.Add("-");

                        list.Add(StiChartLabelsPosition.InsideEnd);
                        list.Add(StiChartLabelsPosition.InsideBase);
                        list.Add(StiChartLabelsPosition.Center);
                        list.Add(StiChartLabelsPosition.OutsideEnd);
                        list.Add(StiChartLabelsPosition.OutsideBase);
                        list.Add(StiChartLabelsPosition.Outside);
                    }

                    else if (element.IsPieChart)
                    {
                        // Pie charts are the only kind offered TwoColumns, which sits in its own
                        // group after a separator.
                        list.Add(StiChartLabelsPosition.None);
                        if (withSeparators) list.Add("-");

                        list.Add(StiChartLabelsPosition.InsideEnd);
                        list.Add(StiChartLabelsPosition.Center);
                        list.Add(StiChartLabelsPosition.Outside);
                        if (withSeparators) list.Add("-");

                        list.Add(StiChartLabelsPosition.TwoColumns);
                    }

                    else if (element.IsPie3dChart || element.IsAxisAreaChart3D)
                    {
                        // 3D pie and 3D axis-area charts share this short list, with Center before
                        // InsideEnd, the reverse of the flat pie order.
                        list.Add(StiChartLabelsPosition.None);
                        if (withSeparators) list.Add("-");

                        list.Add(StiChartLabelsPosition.Center);
                        list.Add(StiChartLabelsPosition.InsideEnd);
                    }

                    else if (element.IsLineChart3D)
                    {
                        list.Add(StiChartLabelsPosition.None);
                        if (withSeparators) list.Add("-");

                        list.Add(StiChartLabelsPosition.Center);
                        list.Add(StiChartLabelsPosition.Outside);
                    }

                    else if (element.IsFunnelChart)
                    {
                        list.Add(StiChartLabelsPosition.None);
                        if (withSeparators) list.Add("-");

                        list.Add(StiChartLabelsPosition.Left);
                        list.Add(StiChartLabelsPosition.Center);
                        list.Add(StiChartLabelsPosition.Right);
                    }

                    else if (element.IsPictorialStackedChart)
                    {
                        list.Add(StiChartLabelsPosition.None);
                        if (withSeparators) list.Add("-");

                        list.Add(StiChartLabelsPosition.Left);
                        list.Add(StiChartLabelsPosition.Center);
                        list.Add(StiChartLabelsPosition.Right);
                    }

                    else if (element.IsTreemapChart || element.IsHeatmapChart || element.IsRadarChart || element.IsSunburstChart)
                    {
                        list.Add(StiChartLabelsPosition.None);
                        if (withSeparators) list.Add("-");

                        list.Add(StiChartLabelsPosition.Center);
                    }

                    else if (element.IsDoughnutChart)
                    {
                        list.Add(StiChartLabelsPosition.None);
                        if (withSeparators) list.Add("-");

                        list.Add(StiChartLabelsPosition.Center);
                        list.Add(StiChartLabelsPosition.Outside);
                    }

                    else
                    {
                        // Any other chart kind offers only None.
                        list.Add(StiChartLabelsPosition.None);
                    }
                }
            }
            return list;
        }
        #endregion

        #region ctor
        /// <summary>
        /// Passes the enum type to the base and also stores it in Type.
        /// </summary>
        public StiChartLabelsPositionConverter(Type type) : base(type)
        {
            Type = type;
        }

        public StiChartLabelsPositionConverter()
        {
        }
        #endregion
    }
}
