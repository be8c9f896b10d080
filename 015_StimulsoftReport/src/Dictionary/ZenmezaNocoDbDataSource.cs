/*
 * Declares the dictionary data source served by ZenmezaNocoDbAdapterService. That adapter uses
 * NameInSource to find the owning ZenmezaNocoDatabase and Name to load the table's columns and
 * rows. Each constructor also sets Type to StoredProcedure. ComponentId is fixed at 420, the same
 * value as on the database type.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary.Design;
using System;
using System.ComponentModel;
using Stimulsoft.Report.Dictionary.Adapters.OnlineService;

namespace Stimulsoft.Report.Dictionary
{
	/// <summary>
	/// Data source bound to a ZenmezaNocoDatabase through NameInSource. It carries no SQL; every
	/// constructor clears SqlCommand.
	/// </summary>
	[TypeConverter(typeof(Stimulsoft.Report.Dictionary.Design.ZenmezaNocoDbDataSourceConverter))]
    public class ZenmezaNocoDbDataSource : StiNoSqlSource
    {
        #region Properties
        /// <summary>
        /// Tells the dictionary which adapter handles column discovery and data loading for this
        /// source.
        /// </summary>
        protected override Type GetDataAdapterType()
        {
            return typeof(Stimulsoft.Report.Dictionary.Adapters.OnlineService.ZenmezaNocoDbAdapterService);
        }

        public int ComponentId => 420;
        #endregion

        /// <summary>
        /// Starts with empty name in source, name and alias; the adapter's database lookup needs
        /// NameInSource set.
        /// </summary>
        public ZenmezaNocoDbDataSource() : base("", "", "")
        {
            this.SqlCommand = null;
            this.Type = StiSqlSourceType.StoredProcedure;
        }

        public ZenmezaNocoDbDataSource(string nameInSource, string name) : base(nameInSource, name)
        {
            this.SqlCommand = null;
            this.Type = StiSqlSourceType.StoredProcedure;
        }

        public ZenmezaNocoDbDataSource(string nameInSource, string name, string alias) : base(nameInSource, name, alias)
        {
            this.SqlCommand = null;
            this.Type = StiSqlSourceType.StoredProcedure;
        }
    }
}
