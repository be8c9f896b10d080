namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes where the items of a request-from-user variable come from.
    /// </summary>
    public enum StiItemsInitializationType
    {
        /// <summary>
        /// The items are the keys and values given in the dialog info.
        /// </summary>
        Items,

        /// <summary>
        /// The items are read from the columns of a data source.
        /// </summary>
        Columns
    }
}
