/*
 * Builds a WPF preview control for a report style by testing the style's runtime type against each
 * supported style class in turn. The boolean overload turns a big-content flag into a margin value
 * and passes it to the margin overload. That overload returns the control built for the first
 * matching type, or null when no type matches.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.Styles
{
    public static class StiStyleControlHelper
    {
        #region Methods
        public static UserControl GetControl(StiBaseStyle baseStyle, bool bigContent)
        {
            // Big content gets a margin of 4, otherwise 0, and useOffset keeps its default of true
            // on both paths.
            if (bigContent)
                return GetControl(baseStyle, 4);
            else
                return GetControl(baseStyle, 0);
        }

        public static UserControl GetControl(StiBaseStyle baseStyle, double margins, bool useOffset = true)
        {
            // The type checks run in order and the first match wins, so a style deriving from
            // several listed classes gets the earliest matching branch's control.
            if (baseStyle is StiStyle style)
            {
                #region StiStyleComponentControl
                var control = new StiCloudStyleComponentControl(style, margins, true);

                // When useOffset is false, the inner element's Margin is reset to zero after
                // construction, overriding whatever the constructor applied from margins.
                if (!useOffset)
                    control.styleComponent.Margin = new Thickness(0);

                return control;
                #endregion
            }
            else if (baseStyle is StiCrossTabStyle styleCrossTab)
            {
                #region StiStyleCrossTabControl
                // The cross-tab, gauge, map, indicator and table controls take only the style, so
                // margins and useOffset have no effect for them.
                return new StiCloudStyleCrossTabControl(styleCrossTab);
                #endregion            
            }
            else if (baseStyle is StiGaugeStyle styleGauge)
            {
                #region StiStyleGaugeControl
                return new StiCloudStyleGaugeControl(styleGauge);
                #endregion            
            }
            else if (baseStyle is StiMapStyle styleMap)
            {
                #region StiStyleMapControl
                return new StiCloudStyleMapControl(styleMap);
                #endregion            
            }
            else if (baseStyle is StiIndicatorStyle styleIndicator)
            {
                #region StiStyleIndicatorControl
                return new StiCloudStyleIndicatorControl(styleIndicator);
                #endregion            
            }
            else if (baseStyle is StiChartStyle styleChart)
            {
                #region StiStyleChartControl
                var control = new StiCloudStyleChartControl(styleChart, margins);

                if (!useOffset)
                    control.styleChart.Margin = new Thickness(0);

                return control;
                #endregion
            }
            else if (baseStyle is StiTableStyle styleTable)
            {
                #region StiStyleTableControl
                return new StiStyleTableControl(styleTable);
                #endregion
            }
            else if (baseStyle is StiDialogStyle styleDialog)
            {
                #region StiStyleDialogControl
                var control = new StiCloudStyleDialogControl(styleDialog, margins);

                if (!useOffset)
                    control.styleDialog.Margin = new Thickness(0);

                return control;
                #endregion
            }
            else
                return null;
        }
        #endregion
    }
}
