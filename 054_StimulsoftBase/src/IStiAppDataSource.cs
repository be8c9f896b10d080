using System.Collections.Generic;

namespace Stimulsoft.Base;

/// <summary>
/// A named data source of an app dictionary with its columns.
/// </summary>
public interface IStiAppDataSource : IStiAppCell
{
    string GetName();

    IStiAppDictionary GetDictionary();

    IEnumerable<IStiAppDataColumn> FetchColumns();
}
