using System.Collections.Generic;

namespace Stimulsoft.Base;

/// <summary>
/// A report: an app whose pages can be enumerated.
/// </summary>
public interface IStiReport : IStiApp, IStiAppCell
{
    IEnumerable<IStiReportPage> FetchPages();
}
