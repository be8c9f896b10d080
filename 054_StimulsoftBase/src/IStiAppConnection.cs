/*
 * A named connection that can list data sources taken from a given dictionary.
 */
using System.Collections.Generic;

namespace Stimulsoft.Base;

public interface IStiAppConnection : IStiAppCell
{
    string GetName();
    IEnumerable<IStiAppDataSource> FetchSiblingDataSources(IStiAppDictionary dictionary);
}
