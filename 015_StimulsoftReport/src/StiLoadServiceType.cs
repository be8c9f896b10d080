namespace Stimulsoft.Report
{
    /// <summary>
    /// The kinds of services that StiConfig.GetServices gives (the SL designer's lists).
    /// </summary>
    public enum StiLoadServiceType
    {
        DatabaseList,
        AdapterService,
        DataAdapters,
        UndoRedo
    }
}
