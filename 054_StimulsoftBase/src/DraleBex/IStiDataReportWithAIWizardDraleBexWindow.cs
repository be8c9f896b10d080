/*
 * A window that builds a report from app tables and from example rows keyed by string.
 */
using System.Collections.Generic;

namespace Stimulsoft.Base.DraleBex;

public interface IStiDataReportWithAIWizardDraleBexWindow
{
    void CreateReport(List<AppsDatabase.StiAppsTable> tables, Dictionary<string, List<object[]>> dataExamples);
}
