using System.ComponentModel;
using Stimulsoft.Report.Engine;

namespace Stimulsoft.Report
{
    public partial class StiReport
    {
        #region Properties.Engine
        /// <summary>
        /// Gets or sets the engine that renders the report; null while the report is not being rendered.
        /// </summary>
        [Browsable(false)]
        public StiEngine Engine { get; set; }
        #endregion
    }
}
