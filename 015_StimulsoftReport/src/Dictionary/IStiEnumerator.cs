namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Moves over the rows of a data source or the items of a business object.
    /// </summary>
    public interface IStiEnumerator
    {
        #region Properties
        /// <summary>
        /// Gets or sets the index of the current row.
        /// </summary>
        int Position { get; set; }

        /// <summary>
        /// Gets the number of rows.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets a value which indicates that the position moved past the last row.
        /// </summary>
        bool IsEof { get; set; }

        /// <summary>
        /// Gets a value which indicates that the position moved before the first row.
        /// </summary>
        bool IsBof { get; set; }

        /// <summary>
        /// Gets a value which indicates that there are no rows.
        /// </summary>
        bool IsEmpty { get; }
        #endregion

        #region Methods
        void First();

        void Prior();

        void Next();

        void Last();
        #endregion
    }
}
