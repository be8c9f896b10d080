/*
 * Describes the columns of an apps database table and the rules for sorting by them, as settable
 * data holders with no checks. A column carries a name, type, optional size, nullability, default
 * value and system flag, and a sort rule names a column by string with a direction. The
 * constructors only assign what they are given, so any property left out keeps its C# default of
 * null or false.
 */
using System;

namespace Stimulsoft.Base.AppsDatabase
{
    public class StiAppsColumn
    {
        #region Properties
        public string Name { get; set; }
        
        /// <summary>
        /// These attributes only record metadata and do not set the property's starting value.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string Description { get; set; }
        
        public StiAppsColumnType Type { get; set; }
        
        [System.ComponentModel.DefaultValue(null)]
        public int? Size { get; set; }
        
        [System.ComponentModel.DefaultValue(false)]
        public bool IsNull { get; set; }

        [System.ComponentModel.DefaultValue(null)]
        public object DefaultValue { get; set; }

        [System.ComponentModel.DefaultValue(false)]
        public bool IsSystem { get; set; }
        #endregion

        #region override
        /// <summary>
        /// Returns Name as it stands, so a column built with the empty constructor prints as null.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
        #endregion

        #region Constructors
        public StiAppsColumn()
        {
        }

        /// <summary>
        /// Size, Description and DefaultValue stay null, and IsNull and IsSystem stay false.
        /// </summary>
        public StiAppsColumn(string name, StiAppsColumnType type)
        {
            this.Name = name;
            this.Type = type;
        }
        /// <summary>
        /// Chains to the two-argument constructor first, then sets IsNull.
        /// </summary>
        public StiAppsColumn(string name, StiAppsColumnType type, bool isNull) : this(name, type)
        {
            this.IsNull = isNull;
        }
        #endregion
    }

    /// <summary>
    /// A single sort rule: which column, in which direction.
    /// </summary>
    public class StiAppsColumnSortRule
    {
        #region Properties
        public string ColumnName { get; set; }

        public StiAppsColumnSortDirection Direction { get; set; }
        #endregion

        #region Constructors
        public StiAppsColumnSortRule()
        {
        }

        public StiAppsColumnSortRule(string columnName, StiAppsColumnSortDirection direction)
        {
            this.ColumnName = columnName;
            this.Direction = direction;
        }
        #endregion
    }
}
