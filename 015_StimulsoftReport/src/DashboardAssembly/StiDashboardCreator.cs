using System;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Creates dashboards and their elements through the dashboards' assembly (Stimulsoft.Dashboard);
    /// each answers null when the assembly is absent.
    /// </summary>
    public static class StiDashboardCreator
    {
        #region Methods
        public static IStiDashboard CreateDashboard(StiReport report)
        {
            return StiDashboardAssembly.CreateInstance("Stimulsoft.Dashboard.Components.StiDashboard", report) as IStiDashboard;
        }

        public static IStiTextElement CreateTextElement(StiReport report)
        {
            return StiDashboardAssembly.CreateInstance("Stimulsoft.Dashboard.Components.Text.StiTextElement") as IStiTextElement;
        }

        public static IStiImageElement CreateImageElement(StiReport report)
        {
            return StiDashboardAssembly.CreateInstance("Stimulsoft.Dashboard.Components.Image.StiImageElement") as IStiImageElement;
        }

        public static IStiTableElement CreateTableElement(StiReport report)
        {
            return StiDashboardAssembly.CreateInstance("Stimulsoft.Dashboard.Components.Table.StiTableElement") as IStiTableElement;
        }

        public static IStiRegionMapElement CreateMapElement(StiReport report)
        {
            return StiDashboardAssembly.CreateInstance("Stimulsoft.Dashboard.Components.RegionMap.StiRegionMapElement") as IStiRegionMapElement;
        }

        public static IStiDatePickerElement CreateDatePickerElement(StiReport report)
        {
            return StiDashboardAssembly.CreateInstance("Stimulsoft.Dashboard.Components.DatePicker.StiDatePickerElement") as IStiDatePickerElement;
        }

        public static IStiNumberBoxElement CreateNumericUpDownElement(StiReport report)
        {
            return StiDashboardAssembly.CreateInstance("Stimulsoft.Dashboard.Components.NumberBox.StiNumberBoxElement") as IStiNumberBoxElement;
        }

        public static IStiComboBoxElement CreateComboBoxElement(StiReport report)
        {
            return StiDashboardAssembly.CreateInstance("Stimulsoft.Dashboard.Components.ComboBox.StiComboBoxElement") as IStiComboBoxElement;
        }
        #endregion
    }
}
