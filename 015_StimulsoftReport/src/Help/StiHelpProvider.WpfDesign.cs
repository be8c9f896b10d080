namespace Stimulsoft.Report.Help
{
    public static partial class StiHelpProvider
    {
        /// <summary>
        /// The topics of the designer that the WPF designers' windows and ribbon open.
        /// </summary>
        public static partial class Designer
        {
            public static string DictionaryConnection => "user-manual/designer_dictionary_connection.htm";

            public static string DictionaryCreatingDataSource => "user-manual/designer_dictionary_creating_data_source.htm";

            public static string DictionaryDataQueriesParameters => "user-manual/designer_dictionary_data_queries_parameters.htm";

            public static string DictionaryDataSourceFromOtherDataSource => "user-manual/designer_dictionary_data_source_from_other_data_source.htm";

            public static string DictionaryUserFunction => "user-manual/designer_dictionary_user_function.htm";

            public static string GaugeEditor => "user-manual/designer_gauge_editor.htm";

            public static string GlobalizationEditor => "user-manual/designer_globalization_editor.htm";

            public static string Options => "user-manual/designer_options.htm";

            public static string ReportChecker => "user-manual/designer_report_checker.htm";

            public static string ReportSetup => "user-manual/designer_report_setup.htm";

            public static string RibbonMainMenu => "user-manual/designer_ribbon_main_menu.htm";

            public static string RibbonTabHomeAlignment => "user-manual/designer_ribbon_tab_home_alignment.htm";

            public static string RibbonTabHomeBorders => "user-manual/designer_ribbon_tab_home_borders.htm";

            public static string RibbonTabHomeClipboard => "user-manual/designer_ribbon_tab_home_clipboard.htm";

            public static string RibbonTabHomeFont => "user-manual/designer_ribbon_tab_home_font.htm";

            public static string RibbonTabHomeFormatText => "user-manual/designer_ribbon_tab_home_format_text.htm";

            public static string RibbonTabLayoutArrange => "user-manual/designer_ribbon_tab_layout_arrange.htm";

            public static string RibbonTabPageSetup => "user-manual/designer_ribbon_tab_page_setup.htm";

            public static string RibbonTabPageViewingOptions => "user-manual/designer_ribbon_tab_page_viewing_options.htm";
        }

        /// <summary>
        /// The topics of the report's components and editors that the WPF designers' windows open.
        /// </summary>
        public static partial class Report
        {
            public static string ChartsEditor => "user-manual/report_internals_charts_editor.htm";

            public static string ConditionalFormatting => "user-manual/report_internals_conditional_formatting.htm";

            public static string CreatingCollectionOfStyles => "user-manual/report_internals_creating_collection_of_styles.htm";

            public static string GrouppingConditions => "user-manual/report_internals_groupping_conditions.htm";

            public static string ImageComponent => "user-manual/report_internals_image_component.htm";

            public static string Markdown => "user-manual/report_internals_markdown.htm";

            public static string PanelsCloning => "user-manual/report_internals_panels_cloning.htm";

            public static string StyleDesignerConditions => "user-manual/report_internals_style_designer_conditions.htm";

            public static string SubReports => "user-manual/report_internals_sub_reports.htm";

            public static string TextFormatting => "user-manual/report_internals_text_formatting.htm";

            public static string TextParametersTextEditor => "user-manual/report_internals_text_parameters_text_editor.htm";

            public static string Watermark => "user-manual/report_internals_watermark.htm";
        }
    }
}
