using System.Collections.Generic;

namespace Stimulsoft.Data.Engine
{
    /// <summary>
    /// Names the data sources (and business objects) that an object uses, of all its groups when the
    /// group is null.
    /// </summary>
    public interface IStiRetrieval
    {
        List<string> RetrieveUsedDataNames(string group);
    }
}
