using System;
using System.IO;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SaveLoad
{
    /// <summary>
    /// The base class of the services that save a page of a report to a file and load it back.
    /// </summary>
    public abstract class StiPageSLService : StiSLService
    {
        #region StiService override
        public override Type ServiceType => typeof(StiPageSLService);
        #endregion

        #region Methods
        /// <summary>
        /// Saves the page with its components to the stream.
        /// </summary>
        public abstract void Save(StiPage page, Stream stream);

        /// <summary>
        /// Loads the page with its components from the stream into the page.
        /// </summary>
        public abstract void Load(StiPage page, Stream stream);

        /// <summary>
        /// Saves the page with its components to the file.
        /// </summary>
        public void Save(StiPage page, string path)
        {
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                Save(page, stream);
            }
        }

        /// <summary>
        /// Loads the page with its components from the file into the page.
        /// </summary>
        public void Load(StiPage page, string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Load(page, stream);
            }
        }
        #endregion
    }
}
