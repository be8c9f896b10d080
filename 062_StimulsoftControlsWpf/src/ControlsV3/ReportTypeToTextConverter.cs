/*
 * Turns a nullable StiDesignerWizardReportType into a one-way WPF binding label. Each of the four
 * known kinds becomes its name followed by a colon and a space, for example Dashboard becomes
 * "Dashboard: ".
 */
using System;
using System.Windows.Data;
using Stimulsoft.Base.Wizards;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [ValueConversion(typeof(StiDesignerWizardReportType?), typeof(String))]
    public class ReportTypeToTextConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value, such as an unset nullable source, gives an empty label instead of
            // failing the cast below.
            if (value == null) return "";

            // The unboxing cast needs a boxed StiDesignerWizardReportType, so any other non-null
            // type throws InvalidCastException.
            var reportType = (StiDesignerWizardReportType)value;

            var text = string.Empty;
            // A value outside the four listed cases leaves text as the empty string.
            switch (reportType)
            {
                case StiDesignerWizardReportType.Report:
                    text = "Report: ";
                    break;

                case StiDesignerWizardReportType.Dashboard:
                    text = "Dashboard: ";
                    break;

                case StiDesignerWizardReportType.Form:
                    text = "Form: ";
                    break;

                case StiDesignerWizardReportType.Screen:
                    text = "Screen: ";
                    break;
            }

            return text;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            // Bindings that write back, such as TwoWay or OneWayToSource, throw here.
            throw new NotImplementedException();
        }
    }
}
