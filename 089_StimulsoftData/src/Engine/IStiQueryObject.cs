using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Meters;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// An object whose data the engine queries: a dashboard or one of its elements. It names the data
    /// it uses (RetrieveUsedDataNames), finds their sources in its dictionary and gives the meters
    /// that make the columns of its data.
    /// </summary>
    public interface IStiQueryObject : IStiAppComponent, IStiRetrieval
    {
        #region Methods
        IStiAppDictionary GetDictionary();

        IEnumerable<IStiAppDataSource> GetDataSources(IEnumerable<string> dataNames);

        List<IStiMeter> GetMeters();
        #endregion

        #region Properties
        bool IsDesigning { get; }
        #endregion
    }
}
