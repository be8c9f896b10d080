/*
 * Builds a WPF preview control for a report style by testing its runtime type against a chain of
 * style classes, returning null when none match. The two-argument overload turns a big-content
 * flag into a margin and calls the three-argument overload. Only component, chart and dialog
 * previews receive that margin, and only they can have their inner element's margin cleared.
 */
using ObtaFen.Styles;
using System.Windows;
using Stimulsoft.Report;
using System.Windows.Controls;

namespace ObtaFen.Styles
{
    public static class StiCloudStyleControlHelper
    {
        public static UserControl GetControl(StiBaseStyle baseStyle, bool bigContent)
        {
            // True gives a margin of 4 and false gives 0; both keep the offset.
            if (bigContent)
                return GetControl(baseStyle, 4, true);

            return GetControl(baseStyle, 0, true);
        }

        public static UserControl GetControl(StiBaseStyle baseStyle, double margins, bool useOffset = true)
        {
            // The first matching type test wins, so a style deriving from two tested classes takes
            // the earlier branch.
            if (baseStyle is StiStyle)
            {
                var control = new StiCloudStyleComponentControl(baseStyle as StiStyle, margins, true);
                // With useOffset false, the inner element's Margin is set to zero after
                // construction.
                if (!useOffset)
                    control.styleComponent.Margin = new Thickness(0);

                return control;
            }
            else if (baseStyle is StiCrossTabStyle)
            {
                return new StiCloudStyleCrossTabControl(baseStyle as StiCrossTabStyle);
            }
            else if (baseStyle is StiGaugeStyle)
            {
                return new StiCloudStyleGaugeControl(baseStyle as StiGaugeStyle);
            }
            else if (baseStyle is StiMapStyle)
            {
                return new StiCloudStyleMapControl(baseStyle as StiMapStyle);
            }
            else if (baseStyle is StiIndicatorStyle)
            {
                return new StiCloudStyleIndicatorControl(baseStyle as StiIndicatorStyle);
            }
            else if (baseStyle is StiChartStyle)
            {
                var control = new StiCloudStyleChartControl(baseStyle as StiChartStyle, margins);
                if (!useOffset)
                    control.styleChart.Margin = new Thickness(0);

                return control;
            }
            else if (baseStyle is StiTableStyle)
            {
                return new StiCloudStyleTableControl(baseStyle as StiTableStyle);
            }
            else if (baseStyle is StiDialogStyle)
            {
                var control = new StiCloudStyleDialogControl(baseStyle as StiDialogStyle, margins);
                if (!useOffset)
                    control.styleDialog.Margin = new Thickness(0);

                return control;
            }
            // Reached for unlisted style types and for null, since every "is" test fails on null.
            return null;
        }
    }
}
