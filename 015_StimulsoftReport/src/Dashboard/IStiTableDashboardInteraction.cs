/*
 * Table interaction settings held as five flags. It also extends the cloning, default-value and
 * JSON report-object contracts, so implementers must support copying and serialization.
 */
using System;

namespace Stimulsoft.Report.Dashboard
{
    public interface IStiTableDashboardInteraction : IStiDashboardInteraction, ICloneable,
        Base.Design.IStiDefault, Base.IStiJsonReportObject
    {
        #region Properties
        public bool AllowUserSorting { get; set; }

        public bool AllowUserFiltering { get; set; }

        public bool DrillDownFiltered { get; set; }

        public bool FullRowSelect { get; set; }

        public bool AllowUserColumnSelection { get; set; }
        #endregion
    }
}
