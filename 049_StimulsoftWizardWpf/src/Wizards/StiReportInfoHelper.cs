using System;
using Stimulsoft.Report;
using Stimulsoft.Wizard.Wpf.Wizards.Info;

namespace Stimulsoft.Wizard.Wpf.Wizards
{
    /// <summary>
    /// Reads the infos of report files for the new-report page (one task a file).
    /// </summary>
    public static class StiReportInfoHelper
    {
        /// <summary>
        /// Loads the report file (its path is the state of the task) and takes its name, alias and description;
        /// a file that does not load gives its file name only.
        /// </summary>
        public static StiReportInfo GetReportInfoTask(object state)
        {
            var path = state as string;
            var info = new StiReportInfo
            {
                Path = path,
                Name = System.IO.Path.GetFileNameWithoutExtension(path)
            };

            try
            {
                var report = new StiReport();
                report.Load(path);
                if (!string.IsNullOrEmpty(report.ReportName)) info.Name = report.ReportName;
                info.Alias = report.ReportAlias;
                info.Description = report.ReportDescription;
            }
            catch (Exception ex)
            {
                Stimulsoft.Base.StiLogService.Write(typeof(StiReportInfoHelper), ex);
            }
            return info;
        }
    }
}
