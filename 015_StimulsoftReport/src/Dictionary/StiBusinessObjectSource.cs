#region Using

using System;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a data source which takes its rows from registered objects (a list of objects, or one object):
    /// each object is a row, its properties are the columns.
    /// </summary>
    public class StiBusinessObjectSource : StiDataStoreSource
    {
        #region Methods
        protected override Type GetDataAdapterType()
        {
            return typeof(StiBusinessObjectAdapterService);
        }
        #endregion

        #region Constructors
        public StiBusinessObjectSource()
        {
        }

        public StiBusinessObjectSource(string nameInSource, string name) : base(nameInSource, name)
        {
        }

        public StiBusinessObjectSource(string nameInSource, string name, string alias) : base(nameInSource, name, alias)
        {
        }

        public StiBusinessObjectSource(string nameInSource, string name, string alias, string key) : base(nameInSource, name, alias, key)
        {
        }
        #endregion
    }
}
