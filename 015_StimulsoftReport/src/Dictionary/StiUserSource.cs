#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a data source whose rows come from the code of the application: the GetCount event gives the count
    /// of rows, the GetValue event the value of each column in each row.
    /// </summary>
    public class StiUserSource : StiDataSource
    {
        #region Events
        /// <summary>
        /// Occurs when the data source asks for the count of its rows.
        /// </summary>
        public event EventHandler<StiUserSourceEventArgs> GetCount;

        /// <summary>
        /// Occurs when the data source asks for the value of a column in a row.
        /// </summary>
        public event EventHandler<StiUserSourceEventArgs> GetValue;

        /// <summary>
        /// Returns the count of rows which the GetCount event gives.
        /// </summary>
        protected internal virtual int InvokeGetCount()
        {
            var e = new StiUserSourceEventArgs();
            GetCount?.Invoke(this, e);
            return e.Count;
        }

        /// <summary>
        /// Returns the value of the column in the row which the GetValue event gives.
        /// </summary>
        protected internal virtual object InvokeGetValue(int rowIndex, string columnName)
        {
            var e = new StiUserSourceEventArgs(rowIndex, columnName);
            GetValue?.Invoke(this, e);
            return e.Value;
        }
        #endregion

        #region Methods
        protected override Type GetDataAdapterType()
        {
            return typeof(StiUserAdapterService);
        }
        #endregion

        #region Constructors
        public StiUserSource()
        {
        }

        public StiUserSource(string name, string alias) : base(name, alias)
        {
        }

        public StiUserSource(string name, string alias, string key) : base(name, alias, key)
        {
        }
        #endregion
    }
}
