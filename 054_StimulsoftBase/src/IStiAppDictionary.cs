using System.Collections.Generic;

namespace Stimulsoft.Base;

/// <summary>
/// The data dictionary of an app: its data sources and variables.
/// </summary>
public interface IStiAppDictionary
{
    IStiApp GetApp();

    IEnumerable<IStiAppDataSource> FetchDataSources();

    /// <summary>
    /// Null when no variable has this name.
    /// </summary>
    IStiAppVariable GetVariableByName(string name);

    object GetVariableValueByName(string name);

    bool IsSystemVariable(string name);
}
