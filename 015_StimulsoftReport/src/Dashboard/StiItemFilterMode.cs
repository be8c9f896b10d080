namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Which items of a tree element a filter takes: the selection or the full path to it.
    /// </summary>
    public enum StiItemFilterMode
    {
        Selection,

        FullPath,

        SelectedOnly
    }
}
