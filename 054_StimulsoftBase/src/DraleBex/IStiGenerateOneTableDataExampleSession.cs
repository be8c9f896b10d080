/*
 * A session that exposes one new app table together with its example data rows.
 */
using System;
using System.Collections.Generic;

namespace Stimulsoft.Base.DraleBex;

public interface IStiGenerateOneTableDataExampleSession : IStiAIChatSession
{
    AppsDatabase.StiAppsTable NewTable { get; }

    List<Object[]> NewDataExample { get; }
}
