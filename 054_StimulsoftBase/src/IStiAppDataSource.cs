using System.Collections.Generic;
using System.Data;

namespace Stimulsoft.Base;

/// <summary>
/// A named data source of an app dictionary with its columns.
/// </summary>
public interface IStiAppDataSource : IStiAppCell
{
    string GetName();

    IStiAppDictionary GetDictionary();

    IEnumerable<IStiAppDataColumn> FetchColumns();

    /// <summary>
    /// The table of the data of the source; where it is not loaded yet and allowConnectToData is set,
    /// the source connects to its data first.
    /// </summary>
    DataTable GetDataTable(bool allowConnectToData);
}
