using System;
using System.IO;

namespace Stimulsoft.Report.SaveLoad
{
    /// <summary>
    /// The base class of the services that save report templates to a stream and load them from one.
    /// </summary>
    public abstract class StiReportSLService : StiSLService
    {
        #region StiService override
        public override Type ServiceType => typeof(StiReportSLService);
        #endregion

        #region Methods
        /// <summary>
        /// Saves the template of the report to the stream.
        /// </summary>
        public abstract void Save(StiReport report, Stream stream);

        /// <summary>
        /// Loads the template from the stream into the report, replacing its content.
        /// </summary>
        public abstract void Load(StiReport report, Stream stream);

        /// <summary>
        /// Saves the template of the report to the file.
        /// </summary>
        public void Save(StiReport report, string path)
        {
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                Save(report, stream);
            }
        }

        /// <summary>
        /// Loads the template from the file into the report.
        /// </summary>
        public void Load(StiReport report, string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Load(report, stream);
            }
        }

        /// <summary>
        /// Stamps the report before its properties are written, then raises Saving.
        /// </summary>
        protected override void OnSaving(object sender, EventArgs e)
        {
            (sender as StiReport)?.SetReportSavedInfo();
            base.OnSaving(sender, e);
        }
        #endregion
    }
}
