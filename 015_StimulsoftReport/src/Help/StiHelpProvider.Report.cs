namespace Stimulsoft.Report.Help
{
    public static partial class StiHelpProvider
    {
        /// <summary>
        /// The topics of the report's components and editors.
        /// </summary>
        public static partial class Report
        {
            public static string Appearance => "user-manual/report_internals_appearance.htm";

            public static string BarCodes => "user-manual/report_internals_bar_codes.htm";

            public static string CreatingListsDataSourceOfDataBand => "user-manual/report_internals_creating_lists_data_source_of_data_band.htm";

            public static string CrossTableEditor => "user-manual/report_internals_cross_table_editor.htm";

            public static string DictionaryDatasources => "user-manual/report_internals_dictionary_datasources.htm";

            public static string DrillDown => "user-manual/report_internals_drill_down.htm";

            public static string Expressions => "user-manual/report_internals_expressions.htm";

            public static string Interaction => "user-manual/report_internals_interaction.htm";

            public static string Maps => "user-manual/report_internals_maps.htm";

            public static string RichTextOutputEditor => "user-manual/report_internals_rich_text_output_editor.htm";

            public static string SimpleBorders => "user-manual/report_internals_simple_borders.htm";

            public static string SimpleGauge => "user-manual/report_internals_simple_gauge.htm";

            public static string SparklineEditor => "user-manual/report_internals_sparkline_editor.htm";

            public static string StyleDesigner => "user-manual/report_internals_style_designer.htm";

            public static string TableOfContents => "user-manual/report_internals_table_of_contents.htm";
        }
    }
}
