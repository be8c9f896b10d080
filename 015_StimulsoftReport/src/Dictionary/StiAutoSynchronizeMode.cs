namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// When registered data is synchronized into a report's dictionary without being asked for.
    /// </summary>
    public enum StiAutoSynchronizeMode
    {
        None,
        IfDictionaryEmpty,
        Always
    }
}
