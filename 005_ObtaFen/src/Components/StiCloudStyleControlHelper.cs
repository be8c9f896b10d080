/*
 * Maps a Stimulsoft base style to its WPF preview control by testing each concrete style type in
 * turn and returning the first match, or null when none matches. Component, chart and dialog
 * previews receive the margin value, and for those three a false useOffset zeroes an inner
 * element's margin after construction. Cross-tab, gauge and map previews take only the style.
 */
using System.Windows.Controls;

namespace ObtaFen.Components
{
    public static class StiCloudStyleControlHelper
    {
        /// <summary>
        /// bigContent selects a margin of 4 instead of 0, and offsets are kept in both cases.
        /// </summary>
        public static UserControl GetControl(Stimulsoft.Report.StiBaseStyle baseStyle, bool bigContent)
        {
            if (bigContent) return GetControl(baseStyle, 4, true);
            return GetControl(baseStyle, 0, true);
        }

        public static UserControl GetControl(Stimulsoft.Report.StiBaseStyle baseStyle, double margins, bool useOffset = true)
        {
            var style = baseStyle as Stimulsoft.Report.StiStyle;
            if (style != null)
            {
                var control = new StiCloudStyleComponentControl(style, margins, true);
                // Resetting styleComponent's margin here overrides whatever margin the XAML gave
                // it.
                if (!useOffset)
                    control.styleComponent.Margin = new System.Windows.Thickness(0);

                return control;
            }

            var crossTabStyle = baseStyle as Stimulsoft.Report.StiCrossTabStyle;
            if (crossTabStyle != null)
            {
                return new StiCloudStyleCrossTabControl(crossTabStyle);
            }

            var gaugeStyle = baseStyle as Stimulsoft.Report.StiGaugeStyle;
            if (gaugeStyle != null)
            {
                return new StiCloudStyleGaugeControl(gaugeStyle);
            }

            var mapStyle = baseStyle as Stimulsoft.Report.StiMapStyle;
            if (mapStyle != null)
            {
                return new StiCloudStyleMapControl(mapStyle);
            }

            var chartStyle = baseStyle as Stimulsoft.Report.StiChartStyle;
            if (chartStyle != null)
            {
                var control = new StiCloudStyleChartControl(chartStyle, margins);
                // The margins value still applies to the image area; only the inner styleChart
                // margin is cleared.
                if (!useOffset)
                    control.styleChart.Margin = new System.Windows.Thickness(0);

                return control;
            }

            var dialogStyle = baseStyle as Stimulsoft.Report.StiDialogStyle;
            if (dialogStyle != null)
            {
                var control = new StiCloudStyleDialogControl(dialogStyle, margins);
                if (!useOffset)
                    control.styleDialog.Margin = new System.Windows.Thickness(0);

                return control;
            }

            // Null marks an unsupported style type, so callers must check the result before adding
            // it to a tree.
            return null;
        }
    }
}
