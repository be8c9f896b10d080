#region Using
using System.Collections.Generic;
using System.IO;
using System.Text;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
#endregion Using

namespace Stimulsoft.Report.Publish.Builders
{
    /// <summary>
    /// Base class of the builders that write an application which loads and shows, designs or
    /// exports the report, following the choices of the publish dialog.
    /// </summary>
    public abstract class StiBuilder
    {
        #region Properties
        public StiReport Report { get; }

        public StiBuilderOptions Options { get; }

        /// <summary>
        /// True when the report holds a dashboard; the application then loads a dashboard.
        /// </summary>
        protected bool IsDashboardsPresent
        {
            get
            {
                if (Report == null) return false;

                foreach (StiPage page in Report.Pages)
                {
                    if (page.IsDashboard) return true;
                }
                return false;
            }
        }

        /// <summary>
        /// The folder of the application, relative to the publish folder.
        /// </summary>
        public abstract string ApplicationFolder { get; }

        /// <summary>
        /// The folder of the application that holds the licence key file.
        /// </summary>
        public virtual string LicenseKeyFolder => string.Empty;

        /// <summary>
        /// The folder of the application that holds the report file.
        /// </summary>
        public virtual string ReportsFolder => "Reports";

        /// <summary>
        /// The file of the application that holds the generated code.
        /// </summary>
        public abstract string CodeFileName { get; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the problems that the application would have with the report; the base finds none.
        /// </summary>
        public virtual List<StiCheck> Check()
        {
            return new List<StiCheck>();
        }
        #endregion

        #region Methods.Static
        /// <summary>
        /// Reads the whole stream as UTF-8 text, from its start.
        /// </summary>
        public static string StreamToString(MemoryStream stream)
        {
            if (stream == null) return string.Empty;

            return Encoding.UTF8.GetString(stream.ToArray());
        }

        /// <summary>
        /// Returns a stream that holds the text as UTF-8, placed at its start.
        /// </summary>
        public static MemoryStream StringToStream(string str)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(str ?? string.Empty));
        }
        #endregion

        protected StiBuilder(StiReport report, StiBuilderOptions options)
        {
            this.Report = report;
            this.Options = options ?? new StiBuilderOptions();
        }
    }
}
