#region Using

using System;
using System.Data;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes data registered in the data store of a dictionary: a DataSet, DataTable, DataView,
    /// an open database connection or a business object, under a name.
    /// </summary>
    public class StiData
    {
        #region Properties
        /// <summary>
        /// Gets or sets the name under which the data is registered.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the alias of the data.
        /// </summary>
        public string Alias { get; set; }

        /// <summary>
        /// Gets or sets the registered data.
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the report registered the data itself (a connected database):
        /// such data is removed and its connection closed when the report disconnects.
        /// </summary>
        public bool IsReportData { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the data is a business object.
        /// </summary>
        public bool IsBusinessObjectData { get; set; }

        /// <summary>
        /// Gets the view of the data: the default view of a registered table, or the data itself.
        /// </summary>
        public object ViewData => Data is DataTable table ? table.DefaultView : Data;
        #endregion

        #region Methods
        public override string ToString()
        {
            return Name;
        }
        #endregion

        #region Constructors
        public StiData(string name, object data) : this(name, name, data)
        {
        }

        public StiData(string name, string alias, object data)
        {
            this.Name = name ?? string.Empty;
            this.Alias = alias ?? this.Name;
            this.Data = data;
        }
        #endregion
    }
}
