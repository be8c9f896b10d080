/*
 * Holds one suggested table: its name, its column names and the column to sort by.
 */
using System.Collections.Generic;

namespace Stimulsoft.Base.DraleBex
{
    public sealed class StiAISuggestTable
    {
        #region Properties
        public string TableName { get; set; }
        public List<string> Columns { get; set; }
        public string SortColumn { get; set; }
        #endregion

        #region Methods.override
        /// <summary>
        /// Returns TableName, so any text display of the object, such as a list item, shows only
        /// the table name; it is null while TableName is unset.
        /// </summary>
        public override string ToString()
        {
            return TableName;
        }
        #endregion
    }
}
