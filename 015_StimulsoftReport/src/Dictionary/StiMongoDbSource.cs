using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a collection of a MongoDB database.
    /// </summary>
    public class StiMongoDbSource : StiNoSqlSource
    {
        #region Methods
        protected override Type GetDataAdapterType()
        {
            return typeof(StiMongoDbAdapterService);
        }
        #endregion

        #region Constructors
        public StiMongoDbSource()
        {
        }

        public StiMongoDbSource(string nameInSource, string name) : base(nameInSource, name)
        {
        }
        #endregion
    }
}
