#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Carries a question of a user data source to its handler: the count of rows, or the value of a column in a row.
    /// </summary>
    public class StiUserSourceEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Gets the index of the row whose value is asked.
        /// </summary>
        public int RowIndex { get; }

        /// <summary>
        /// Gets the name of the column whose value is asked.
        /// </summary>
        public string ColumnName { get; }

        /// <summary>
        /// Gets or sets the count of rows (for the GetCount event).
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// Gets or sets the value of the column in the row (for the GetValue event).
        /// </summary>
        public object Value { get; set; }
        #endregion

        #region Constructors
        public StiUserSourceEventArgs()
        {
        }

        public StiUserSourceEventArgs(int rowIndex, string columnName)
        {
            this.RowIndex = rowIndex;
            this.ColumnName = columnName;
        }
        #endregion
    }
}
