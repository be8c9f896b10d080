using System;
using System.IO;
using Stimulsoft.Base.Helpers;

namespace Stimulsoft.Report.SaveLoad
{
    /// <summary>
    /// Saves and loads encrypted documents (.mdx): the packed XML of the document encrypted
    /// with the password (Key) given to the service. A wrong password throws a
    /// CryptographicException.
    /// </summary>
    public class StiEncryptedDocumentSLService : StiXmlDocumentSLService
    {
        #region StiService override
        public override Type ServiceType => typeof(StiEncryptedDocumentSLService);
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the password of the document.
        /// </summary>
        public string Key { get; set; }
        #endregion

        #region Methods
        public override void Save(StiReport report, Stream stream)
        {
            using (var xml = new MemoryStream())
            {
                base.Save(report, xml);

                var bytes = StiReport.EncryptBytes(CydeRoer.Pack(xml.ToArray()), Key, StiReport.EncryptedDocumentSignature);
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        public override void Load(StiReport report, Stream stream)
        {
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                var content = CydeRoer.Unpack(StiReport.DecryptBytes(buffer.ToArray(), Key, StiReport.EncryptedDocumentSignature));

                using (var plain = new MemoryStream(content))
                {
                    base.Load(report, plain);
                }
            }
        }

        public override string GetFilter()
        {
            return StiReportSaveFormatHelper.GetFilter("EncryptedDocumentFiles", "*.mdx");
        }
        #endregion
    }
}
