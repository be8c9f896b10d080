using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a table of an Azure Table Storage account.
    /// </summary>
    public class StiAzureTableStorageSource : StiNoSqlSource
    {
        #region Methods
        protected override Type GetDataAdapterType()
        {
            return typeof(StiAzureTableStorageAdapterService);
        }
        #endregion

        #region Constructors
        public StiAzureTableStorageSource()
        {
        }

        public StiAzureTableStorageSource(string nameInSource, string name) : base(nameInSource, name)
        {
        }
        #endregion
    }
}
