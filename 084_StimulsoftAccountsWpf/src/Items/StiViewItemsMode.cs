namespace Stimulsoft.Accounts.Wpf.Items
{
    /// <summary>
    /// Describes a mode for viewing the items in the FileManager.
    /// </summary>
    public enum StiViewItemsMode
    {
        /// <summary>
        /// All files and folders.
        /// </summary>
        All,

        /// <summary>
        /// Only folders.
        /// </summary>
        OnlyFolder,

        /// <summary>
        /// Folders and reports, to open a report.
        /// </summary>
        Open
    }
}
