#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a data source which takes a registered DataTable, or a table of a registered DataSet.
    /// </summary>
    public class StiDataTableSource : StiDataStoreSource
    {
        #region Methods
        protected override Type GetDataAdapterType()
        {
            return typeof(StiDataTableAdapterService);
        }
        #endregion

        #region Constructors
        public StiDataTableSource()
        {
        }

        public StiDataTableSource(string nameInSource, string name) : base(nameInSource, name)
        {
        }

        public StiDataTableSource(string nameInSource, string name, string alias) : base(nameInSource, name, alias)
        {
        }

        public StiDataTableSource(string nameInSource, string name, string alias, string key) : base(nameInSource, name, alias, key)
        {
        }
        #endregion
    }
}
