namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// The action that a request of a web component asks for (the "dorlarel_action" value of the request).
    /// </summary>
    public enum StiAction
    {
        None,
        Resource,
        GetResource,
        GetReport,
        OpenReport,
        GetImage,
        RemoveCachedReport,
        ReportResource,
        PrintReport,
        ExportReport,
        ExportDashboard,
        Interaction,
        Variables,
        Sorting,
        DrillDown,
        BookmarkAction,
        BookmarkNavigate,
        ShowDrillDownPage,
        SortDataBandByColumn,
        ChangeParameterValue,
        ClearParameterValue,
        CreateVariable,
        ModifyVariable,
        RenameVariable,
        RemoveVariable,
        ChangeVariableValue,
        GetDictionaryVariables,
        GetDictionaryMasterDetailRelations,
        GetDictionaryConnectionTables,
        GetDictionaryTableDetailInfo,
        GetDictionaryDataSource,
        GetDictionaryDataSourceData,
        DesignComponent,
        DesignMap,
        Print,
        Export,
        Localization
    }
}
