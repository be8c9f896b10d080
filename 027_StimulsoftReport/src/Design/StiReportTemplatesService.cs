using System;
using System.IO;
using System.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The report templates that the new report form offers: the .mrt files of the folder of the
    /// designer's templates (StiOptions.Designer.DefaultTemplatesPath), each named after its file.
    /// </summary>
    public class StiReportTemplatesService : StiService
    {
        #region Properties
        public override string ServiceCategory => StiLocalization.Get("Services", "categoryDesigner");

        public override Type ServiceType => typeof(StiReportTemplatesService);
        #endregion

        #region Methods
        /// <summary>
        /// Returns the templates service registered in the designer's options, or null when none is.
        /// </summary>
        public static StiReportTemplatesService GetService()
        {
            return StiDesignerOptions.ReportTemplates.FirstOrDefault(s => s.ServiceEnabled);
        }

        /// <summary>
        /// Returns the names of the templates of the folder, sorted; null when no folder is set or it does not exist.
        /// </summary>
        public virtual string[] GetReportsNames()
        {
            var path = StiOptions.Designer.DefaultTemplatesPath;
            if (string.IsNullOrWhiteSpace(path) || !Directory.Exists(path)) return null;

            return Directory.GetFiles(path, "*.mrt")
                .Select(Path.GetFileNameWithoutExtension)
                .OrderBy(n => n, StringComparer.CurrentCultureIgnoreCase)
                .ToArray();
        }

        /// <summary>
        /// Loads the template of the name; null when there is no such template.
        /// </summary>
        public virtual StiReport GetReportTemplate(string name)
        {
            var path = StiOptions.Designer.DefaultTemplatesPath;
            if (string.IsNullOrWhiteSpace(path) || string.IsNullOrWhiteSpace(name)) return null;

            var file = Path.Combine(path, name + ".mrt");
            if (!File.Exists(file)) return null;

            var report = new StiReport();
            report.Load(file);
            return report;
        }
        #endregion
    }
}
