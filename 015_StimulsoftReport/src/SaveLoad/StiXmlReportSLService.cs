using System;
using System.IO;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.SaveLoad
{
    /// <summary>
    /// Saves and loads templates as XML (.mrt).
    /// </summary>
    public class StiXmlReportSLService : StiReportSLService
    {
        #region Consts
        /// <summary>
        /// The application name written in the root of the XML of a template.
        /// </summary>
        public const string Application = "StiReport";
        #endregion

        #region StiService override
        public override Type ServiceType => typeof(StiXmlReportSLService);
        #endregion

        #region Methods
        public override void Save(StiReport report, Stream stream)
        {
            report.IsSerializing = true;
            var serializing = new StiSerializing(new StiReportObjectStringConverter());
            try
            {
                serializing.Serializing += this.OnSaving;
                serializing.Serialize(report, stream, Application, StiSerializeTypes.SerializeToAllExceptDocument);
            }
            finally
            {
                serializing.Serializing -= this.OnSaving;
                report.IsSerializing = false;
            }
        }

        public override void Load(StiReport report, Stream stream)
        {
            report.Clear(false);

            report.IsSerializing = true;
            var deserializing = new StiSerializing(new StiReportObjectStringConverter());
            try
            {
                deserializing.Deserializing += this.OnLoading;
                deserializing.Deserialize(report, stream, Application);
            }
            finally
            {
                deserializing.Deserializing -= this.OnLoading;
                report.IsSerializing = false;
            }

            report.OnLoaded();
        }

        public override StiSLActions GetAction()
        {
            return StiSLActions.Save | StiSLActions.Load;
        }

        public override string GetFilter()
        {
            return StiReportSaveFormatHelper.GetFilter("ReportFiles", "*.mrt");
        }
        #endregion
    }
}
