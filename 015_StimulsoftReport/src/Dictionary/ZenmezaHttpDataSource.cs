/*
 * Declares the dictionary data source served by ZenmezaHttpAdapterService. That adapter uses
 * NameInSource to find the owning database and Name to fetch columns and rows. Each constructor
 * clears SqlCommand and sets Type to StoredProcedure, so all three start in the same state. Only
 * the names differ between them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary.Design;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Data source bound to a ZenmezaHttpDatabase whose name equals NameInSource, ignoring case.
    /// No SQL command is ever set.
    /// </summary>
    [TypeConverter(typeof(Stimulsoft.Report.Dictionary.Design.ZenmezaHttpDataSourceConverter))]
    public class ZenmezaHttpDataSource : StiNoSqlSource
    {
        #region Properties
        /// <summary>
        /// The dictionary asks this to pick the adapter, so column discovery and loading go through
        /// ZenmezaHttpAdapterService.
        /// </summary>
        protected override Type GetDataAdapterType()
        {
            return typeof(ZenmezaHttpAdapterService);
        }

        /// <summary>
        /// A read-only constant, the same 415 for every instance.
        /// </summary>
        public int ComponentId => 415;
        #endregion

        #region Constructors
        /// <summary>
        /// Starts with empty name in source, name and alias; NameInSource must be set before the
        /// adapter can find a database by name.
        /// </summary>
        public ZenmezaHttpDataSource() : base("", "", "")
        {
            this.SqlCommand = null;
            this.Type = StiSqlSourceType.StoredProcedure;
        }

        public ZenmezaHttpDataSource(string nameInSource, string name) : base(nameInSource, name)
        {
            this.SqlCommand = null;
            this.Type = StiSqlSourceType.StoredProcedure;
        }

        public ZenmezaHttpDataSource(string nameInSource, string name, string alias) : base(nameInSource, name, alias)
        {
            this.SqlCommand = null;
            this.Type = StiSqlSourceType.StoredProcedure;
        }
        #endregion
    }
}
