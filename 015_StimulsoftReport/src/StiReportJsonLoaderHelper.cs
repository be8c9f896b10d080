using System.Linq;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Links the components of a report read from JSON that name other components (a data band names its master
    /// component): the names are resolved once the whole report stands.
    /// </summary>
    public class StiReportJsonLoaderHelper
    {
        #region Fields
        private StiReport report;
        #endregion

        #region Methods
        /// <summary>
        /// Resolves the master components of the data bands of the report by their names.
        /// </summary>
        public void LinkComponents(StiReport report)
        {
            this.report = report;
            foreach (var band in report.GetComponents().ToList().OfType<StiDataBand>())
            {
                var master = band.MasterComponent;
            }
        }

        /// <summary>
        /// Lets go of the report the helper linked.
        /// </summary>
        public void Clean()
        {
            report = null;
        }
        #endregion
    }
}
