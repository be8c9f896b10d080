using System;
using Stimulsoft.Report.SaveLoad;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Saving a page to a file and loading it back: the designer's commands that save the current
    /// page and add a saved page to the report.
    /// </summary>
    public partial class StiPage
    {
        #region Methods.SaveLoad
        /// <summary>
        /// Saves the page with its components to the file through the service.
        /// </summary>
        public void Save(StiPageSLService service, string path)
        {
            service.Save(this, path);
        }

        /// <summary>
        /// Loads the page with its components from the file through the service.
        /// </summary>
        public void Load(StiPageSLService service, string path)
        {
            service.Load(this, path);
        }

        /// <summary>
        /// Saves the page with its components to the stream (the XML page format; the designer copies a page so).
        /// </summary>
        public void Save(System.IO.Stream stream)
        {
            new StiXmlPageSLService().Save(this, stream);
        }

        /// <summary>
        /// Loads the page with its components from the stream (the XML page format).
        /// </summary>
        public void Load(System.IO.Stream stream)
        {
            new StiXmlPageSLService().Load(this, stream);
        }
        #endregion
    }
}
