using System;
using System.IO;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Report.SaveLoad
{
    /// <summary>
    /// Saves and loads encrypted templates (.mrx): the packed XML of the template encrypted
    /// with the password (Key) given to the service, or, when none is given, with the password
    /// of the report. A wrong password throws a CryptographicException.
    /// </summary>
    public class StiEncryptedReportSLService : StiXmlReportSLService
    {
        #region StiService override
        public override Type ServiceType => typeof(StiEncryptedReportSLService);
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the password of the template.
        /// </summary>
        public string Key { get; set; }
        #endregion

        #region Methods
        public override void Save(StiReport report, Stream stream)
        {
            var password = Key ?? report.Password;

            using (var xml = new MemoryStream())
            {
                base.Save(report, xml);

                var bytes = StiReport.EncryptBytes(CydeRoer.Pack(xml.ToArray()), password, StiReport.EncryptedSignature);
                stream.Write(bytes, 0, bytes.Length);
            }
            report.Password = password;
        }

        public override void Load(StiReport report, Stream stream)
        {
            var password = Key ?? report.Password;

            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                var content = CydeRoer.Unpack(StiReport.DecryptBytes(buffer.ToArray(), password, StiReport.EncryptedSignature));

                using (var plain = new MemoryStream(content))
                {
                    if (StiReport.IsJsonFile(content))
                        new StiJsonReportSLService().Load(report, plain);
                    else
                        base.Load(report, plain);
                }
            }
            report.Password = password;
        }

        public override string GetFilter()
        {
            return StiReportSaveFormatHelper.GetFilter("EncryptedReportFiles", "*.mrx");
        }
        #endregion
    }
}
