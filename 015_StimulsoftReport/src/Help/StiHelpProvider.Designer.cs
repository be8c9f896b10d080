namespace Stimulsoft.Report.Help
{
    public static partial class StiHelpProvider
    {
        /// <summary>
        /// The topics of the designer.
        /// </summary>
        public static partial class Designer
        {
            public static string Help => "user-manual/designer.htm";

            public static string Toolbox => "user-manual/designer_toolbox.htm";

            public static string ToolboxShortcutPanel => "user-manual/designer_toolbox_shortcut_panel.htm";

            public static string CreatingReportsStandardReportWizard => "user-manual/designer_standard_report_wizard.htm";

            public static string CreatingReportsMasterDetailWizard => "user-manual/designer_master_detail_report_wizard.htm";

            public static string CreatingReportsLabelReportWizard => "user-manual/designer_label_report_wizard.htm";

            public static string CreatingReportsCrossTabWizard => "user-manual/designer_cross_tab_report_wizard.htm";

            public static string CreatingReportsChartWizard => "user-manual/designer_chart_report_wizard.htm";

            public static string DictionaryBusinessObject => "user-manual/dictionary_business_objects.htm";

            public static string DictionaryCalculatedDataColumn => "user-manual/dictionary_calculated_columns.htm";

            public static string DictionaryCreatingAndEditingDataColumns => "user-manual/dictionary_data_columns.htm";

            public static string DictionaryCreatingRelation => "user-manual/dictionary_relations.htm";

            public static string DictionaryDataSourceFromCrossTab => "user-manual/dictionary_data_source_from_cross_tab.htm";

            public static string DictionaryDataTransformation => "user-manual/dictionary_data_transformation.htm";

            public static string DictionaryVariables => "user-manual/dictionary_variables.htm";

            public static string DictionaryVariablesItems => "user-manual/dictionary_variables_items.htm";

            public static string DictionaryVariablesValidations => "user-manual/dictionary_variables_validations.htm";
        }
    }
}
