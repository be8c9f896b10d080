using System;
using System.Linq;

namespace Stimulsoft.Base.Licenses
{
    /// <summary>
    /// One product of a licence key and the date its subscription ends.
    /// </summary>
    public class StiLicenseProduct
    {
        #region Fields
        private static readonly StiProductIdent[] NetProducts =
        {
            StiProductIdent.Net, StiProductIdent.Wpf, StiProductIdent.Avalonia, StiProductIdent.Desktop,
            StiProductIdent.Designer, StiProductIdent.DashboardsWin, StiProductIdent.DbsWin, StiProductIdent.FormsWin,
            StiProductIdent.ReportsAvalonia, StiProductIdent.ReportWPF, StiProductIdent.Dashboard,
            StiProductIdent.BIDesigner, StiProductIdent.BIDesktop
        };

        private static readonly StiProductIdent[] WebProducts =
        {
            StiProductIdent.Web, StiProductIdent.DesignerFx, StiProductIdent.DashboardsWeb, StiProductIdent.DbsWeb,
            StiProductIdent.FormsWeb, StiProductIdent.FlashPro
        };

        private static readonly StiProductIdent[] CloudProducts =
        {
            StiProductIdent.Cloud, StiProductIdent.CloudReports, StiProductIdent.CloudDashboards,
            StiProductIdent.ReportsCloud, StiProductIdent.DashboardsCloud, StiProductIdent.BICloud
        };

        /// <summary>
        /// Products that cover every .NET platform.
        /// </summary>
        private static readonly StiProductIdent[] AllPlatformProducts =
        {
            StiProductIdent.All, StiProductIdent.Ultimate, StiProductIdent.DashboardUltimate, StiProductIdent.DotNetReporting
        };
        #endregion

        #region Properties
        public StiProductIdent Ident { get; set; }

        public DateTime ExpirationDate { get; set; }
        #endregion

        #region Methods
        public bool IsNetFrameworkAvailable()
        {
            return AllPlatformProducts.Contains(Ident) || NetProducts.Contains(Ident);
        }

        public bool IsWebFrameworkAvailable()
        {
            return AllPlatformProducts.Contains(Ident) || WebProducts.Contains(Ident);
        }

        public bool IsCloudAvailable()
        {
            return Ident == StiProductIdent.All || CloudProducts.Contains(Ident);
        }
        #endregion
    }
}
