using System;
using System.IO;

namespace Stimulsoft.Report.SaveLoad
{
    /// <summary>
    /// The base class of the services that save rendered documents to a stream and load them
    /// from one.
    /// </summary>
    public abstract class StiDocumentSLService : StiSLService
    {
        #region StiService override
        public override Type ServiceType => typeof(StiDocumentSLService);
        #endregion

        #region Properties
        /// <summary>
        /// Gets whether the service saves each page to a file of its own (the viewer then numbers
        /// the file name); the document formats save all pages to one file.
        /// </summary>
        public virtual bool MultiplePages => false;
        #endregion

        #region Methods
        /// <summary>
        /// Saves the rendered pages of the report to the stream.
        /// </summary>
        public abstract void Save(StiReport report, Stream stream);

        /// <summary>
        /// Loads a document from the stream into the report, replacing its content.
        /// </summary>
        public abstract void Load(StiReport report, Stream stream);

        public void Save(StiReport report, string path)
        {
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                Save(report, stream);
            }
        }

        public void Load(StiReport report, string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Load(report, stream);
            }
        }
        #endregion
    }
}
