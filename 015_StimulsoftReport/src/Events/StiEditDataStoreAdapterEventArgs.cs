using System;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Provides data for the EditDataStoreAdapter event, which occurs before the designer opens its form of a data
    /// source: a handler that edits the data source itself sets DialogResult, and the form is not opened.
    /// </summary>
    public class StiEditDataStoreAdapterEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Gets the designer control that edits the data source (null without a designer).
        /// </summary>
        public object Designer { get; }

        public StiDataAdapterService Adapter { get; }

        public StiDictionary Dictionary { get; }

        public StiDataSource DataSource { get; }

        /// <summary>
        /// Gets or sets the result of a handler's own edit; null lets the designer open its form.
        /// </summary>
        public bool? DialogResult { get; set; }
        #endregion

        public StiEditDataStoreAdapterEventArgs(object designer, StiDataAdapterService adapter, StiDictionary dictionary, StiDataSource dataSource)
        {
            this.Designer = designer;
            this.Adapter = adapter;
            this.Dictionary = dictionary;
            this.DataSource = dataSource;
        }
    }
}
