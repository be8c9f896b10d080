/*
 * Lists and loads report templates stored as files in the designer's templates folder. Its path
 * property reads and writes the designer's static default templates path, so every instance shares
 * one setting. GetReportsNames lists the file names in that folder. GetReportTemplate loads a
 * named .mrt or .mrz file into a report object, and GetService returns the first registered
 * templates service from the designer options.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
    [StiToolbox(false)]
    public class StiWpfReportTemplatesService : StiService
    {
        #region Properties
        public override string ServiceName => "StiReportTemplatesService";

        public sealed override string ServiceCategory => StiLocalization.Get("Services", "categoryDesigner");

        public sealed override Type ServiceType => typeof(StiWpfReportTemplatesService);

        [StiServiceParam]
        [DefaultValue("Templates")]
        [StiCategory("Parameters")]
        public virtual string ReportTemplatesPath
        {
            // Forwards to the static designer setting, so a value written through one instance is
            // seen by all of them and by GetDefaultTemplatesConfigPath.
            get
            {
                return StiWpfDesigner.DefaultTemplatesPath;
            }
            set
            {
                StiWpfDesigner.DefaultTemplatesPath = value;
            }
        }
        #endregion

        #region Methods
        public static StiWpfReportTemplatesService GetService()
        {
            // Returns null when no templates service is registered.
            return StiWpfDesignerOptions.ReportTemplates.FirstOrDefault();
        }

        public static string GetDefaultTemplatesConfigPath()
        {
            var templatesPath = StiWpfDesigner.DefaultTemplatesPath;
            // An empty or null setting falls back to the Templates folder under the application
            // directory, and this fallback ends with a separator.
            if (string.IsNullOrEmpty(templatesPath))
            {
                return StiOptions.Configuration.ApplicationDirectory + "\\Templates\\";
            }

            return templatesPath;
        }

        /// <summary>
        /// Returns the name without extension of every file in the folder, or null when the folder
        /// does not exist. A template stored as both .mrt and .mrz appears twice.
        /// </summary>
        public virtual string[] GetReportsNames()
        {
            var templatePath = GetDefaultTemplatesConfigPath();

            if (Directory.Exists(templatePath))
            {
                var files = Directory.GetFiles(templatePath);
                var list = new List<string>();

                foreach (var file in files)
                {
                    if (File.Exists(file))
                    {
                        list.Add(Path.GetFileNameWithoutExtension(file));
                    }
                }

                return list.ToArray();
            }

            return null;
        }

        public virtual StiReport GetReportTemplate(string reportName)
        {
            // The name is appended straight to the folder path, so a configured path must end with
            // a separator for the file to be found.
            var templatePath = GetDefaultTemplatesConfigPath() + reportName;
            var fileMrt = templatePath + ".mrt";
            var fileMrz = templatePath + ".mrz";

            // When neither file exists, null is returned.
            if (File.Exists(fileMrt) || File.Exists(fileMrz))
            {
                var currentReport = StiReport.GetReport();

                if (File.Exists(fileMrt))
                {
                    currentReport.Load(fileMrt);
                }


                // When both files exist, both are loaded into the same report and the .mrz file is
                // loaded last.
                if (File.Exists(fileMrz))
                {
                    currentReport.Load(fileMrz);
                }

                return currentReport;
            }

            return null;
        }
        #endregion
    }
}
