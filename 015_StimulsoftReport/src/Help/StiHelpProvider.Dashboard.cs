namespace Stimulsoft.Report.Help
{
    public static partial class StiHelpProvider
    {
        /// <summary>
        /// The topics of the dashboards' elements.
        /// </summary>
        public static class Dashboard
        {
            public static string Cards => "user-manual/dashboards_cards.htm";

            public static string Dashboards => "user-manual/dashboards.htm";

            public static string DashboardSize => "user-manual/dashboards_dashboard_size.htm";

            public static string DataFilteringButton => "user-manual/dashboards_data_filtering_button.htm";

            public static string DataFilteringComboBox => "user-manual/dashboards_data_filtering_combo_box.htm";

            public static string DataFilteringDatePicker => "user-manual/dashboards_data_filtering_date_picker.htm";

            public static string DataFilteringFilters => "user-manual/dashboards_data_filtering_filters.htm";

            public static string DataFilteringListBox => "user-manual/dashboards_data_filtering_list_box.htm";

            public static string DataFilteringNumberBox => "user-manual/dashboards_data_filtering_number_box.htm";

            public static string DataFilteringRangeSelector => "user-manual/dashboards_data_filtering_range_selector.htm";

            public static string DataFilteringTopN => "user-manual/dashboards_data_filtering_top_n.htm";

            public static string DataFilteringTreeView => "user-manual/dashboards_data_filtering_tree_view.htm";

            public static string Gauge => "user-manual/dashboards_gauge.htm";

            public static string Indicator => "user-manual/dashboards_indicator.htm";

            public static string Panel => "user-manual/dashboards_panel.htm";

            public static string Progress => "user-manual/dashboards_progress.htm";

            public static string Shape => "user-manual/dashboards_shape.htm";

            public static string Table => "user-manual/dashboards_table.htm";

            public static string WebContent => "user-manual/dashboards_web_content.htm";

            public static string DashboardExcelExportSettings => "user-manual/dashboards_export_excel.htm";

            public static string DashboardExportSettingsOfData => "user-manual/dashboards_export_data.htm";

            public static string DashboardHtmlExportSettings => "user-manual/dashboards_export_html.htm";

            public static string DashboardPdfExportSettings => "user-manual/dashboards_export_pdf.htm";
        }
    }
}
