#region Using

using System;
using System.Data;
using Stimulsoft.Report.CrossTab;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a data source over a cross-tab of the report (NameInSource is its name): its rows are the data rows
    /// of the rendered cross-tab, its columns the columns of the cross-tab named by their headers.
    /// </summary>
    public class StiCrossTabDataSource : StiDataStoreSource
    {
        #region Methods
        protected override Type GetDataAdapterType()
        {
            return typeof(StiCrossTabAdapterService);
        }

        /// <summary>
        /// Gives the data source the columns of the cross-tab as it renders from the data at hand (none without a cross-tab).
        /// </summary>
        public void BuildColumnsForDictionaryPanel(StiCrossTab crossTab)
        {
            Columns.Clear();
            if (crossTab == null) return;

            foreach (DataColumn column in StiCrossTabAdapterService.GetTable(crossTab, Name).Columns)
                Columns.Add(new StiDataColumn(column.ColumnName, column.DataType));
        }
        #endregion

        #region Constructors
        public StiCrossTabDataSource()
        {
        }

        public StiCrossTabDataSource(string nameInSource, string name) : base(nameInSource, name)
        {
        }

        public StiCrossTabDataSource(string nameInSource, string name, string alias) : base(nameInSource, name, alias)
        {
        }

        public StiCrossTabDataSource(string nameInSource, string name, string alias, string key) : base(nameInSource, name, alias, key)
        {
        }
        #endregion
    }
}
