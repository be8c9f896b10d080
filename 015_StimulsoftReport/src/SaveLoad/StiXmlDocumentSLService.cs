using System;
using System.IO;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.SaveLoad
{
    /// <summary>
    /// Saves and loads rendered documents as XML (.mdc).
    /// </summary>
    public class StiXmlDocumentSLService : StiDocumentSLService
    {
        #region Consts
        /// <summary>
        /// The application name written in the root of the XML of a document.
        /// </summary>
        public const string Application = "StiDocument";
        #endregion

        #region StiService override
        public override Type ServiceType => typeof(StiXmlDocumentSLService);
        #endregion

        #region Methods
        public override void Save(StiReport report, Stream stream)
        {
            report.IsSerializing = true;
            var serializing = new StiSerializing(new StiReportObjectStringConverter());
            try
            {
                serializing.Serializing += this.OnSaving;
                serializing.Serialize(report, stream, Application, StiSerializeTypes.SerializeToDocument);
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

            report.OnDocumentLoaded();
        }

        /// <summary>
        /// Readies a serializer to write or read the parts of a document apart (the server keeps a document's pages one by
        /// one) as this service writes them. The document's serializer here keeps the properties' own names, so there are
        /// no other names to register with it.
        /// </summary>
        public static void RegPropertyNames(StiSerializing sr)
        {
        }

        public override StiSLActions GetAction()
        {
            return StiSLActions.Save | StiSLActions.Load;
        }

        public override string GetFilter()
        {
            return StiReportSaveFormatHelper.GetFilter("DocumentFiles", "*.mdc");
        }
        #endregion
    }
}
