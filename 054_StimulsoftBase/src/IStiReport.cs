using System.Collections.Generic;

namespace Stimulsoft.Base;

/// <summary>
/// A report: an app whose pages can be enumerated.
/// </summary>
public interface IStiReport : IStiApp, IStiAppCell
{
    IEnumerable<IStiReportPage> FetchPages();

    /// <summary>
    /// Gets or sets whether the report was changed since it was last saved or loaded.
    /// </summary>
    bool IsModified { get; set; }
}
