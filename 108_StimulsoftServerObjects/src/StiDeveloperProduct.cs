/*
 * Describes a licensed product: its ident, license tiers, whether it includes source code, order
 * and expiry dates, workspace key, and branding data such as name, logo, favicon, description and
 * URL. The computed properties that make up most of the class sort Ident into product families
 * (server, reports, dashboards, forms, apps, BI, cloud) and combine those groups. IsActive and
 * IsExpiried depend on both the Enabled flag and the current UTC time, so their results change
 * over time even when no property is altered.
 */
#region Usings
using System;
using System.Linq;
using System.ComponentModel;
using Stimulsoft.Base;
using Microsoft.Win32;
#endregion

namespace Stimulsoft.Server.Objects
{
    #region  StiDeveloperProduct

    public class StiDeveloperProduct : StiKeyObject
    {
        [DefaultValue(StiDeveloperProductIdent.Net)]
        public StiDeveloperProductIdent Ident { get; set; }

        [DefaultValue(StiDeveloperLicense.Single)]
        public StiDeveloperLicense License { get; set; }

        [DefaultValue(StiBILicense.Single)]
        public StiBILicense BILicense { get; set; }

        [DefaultValue(StiDeveloperSourceCode.No)]
        public StiDeveloperSourceCode SourceCode { get; set; }

        [DefaultValue(true)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Nullable, so null is a separate state from any count, including zero.
        /// </summary>
        public int? MaxDevelopers { get; set; }

        public DateTime OrderDate { get; set; }

        public DateTime ExpiredDate { get; set; }

        public string WorkspaceKey { get; set; }

        public string ProductName { get; set; }

        public byte[] ProductLogo { get; set; }

        public byte[] ProductFavIcon { get; set; }

        public string ProductDescription { get; set; }

        public string ProductUrl { get; set; }

        public string LastOrder { get; set; }

        public string SubscriptionId { get; set; }

        [Obsolete]

        public bool AllowUseWhiteLabel { get; set; }

        public bool IsActive
        {
            get
            {
                // A product counts as active only if it is enabled and its expiry is not yet past
                // in UTC; for example, Enabled true with ExpiredDate tomorrow gives true. An
                // ExpiredDate left at DateTime.MinValue always gives false.
                return ExpiredDate >= DateTime.UtcNow && Enabled;
            }
        }

        public bool IsExpiried
        {
            get
            {
                // This is a plain negation of IsActive, so a disabled product also reports as
                // expired even if its ExpiredDate lies in the future.
                return !IsActive;
            }
        }

        public bool IsServerAllowed
        {
            get
            {
                // Seven idents grant server use; BIServer is also one of the BI idents.
                return Ident == StiDeveloperProductIdent.BIServer ||
                    Ident == StiDeveloperProductIdent.ServerTeam10 ||
                    Ident == StiDeveloperProductIdent.ServerTeam25 ||
                    Ident == StiDeveloperProductIdent.ServerTeam50 ||
                    Ident == StiDeveloperProductIdent.ServerBusiness ||
                    Ident == StiDeveloperProductIdent.ServerEnterprise || 
                    Ident == StiDeveloperProductIdent.ServerWorldWide;

            }
        }

        public bool IsDesigner
        {
            get
            {
                // Only BIDesigner counts here, and through this check BIDesigner joins each of the
                // four Ultimate-or-family groups below.
                return Ident == StiDeveloperProductIdent.BIDesigner;
            }
        }

        public bool IsUltimate
        {
            get
            {
                return Ident == StiDeveloperProductIdent.Ultimate;
            }
        }

        public bool IsUltimateOrReportsOrDesigner
        {
            get
            {
                // True for Ultimate, for any of the ten reports idents, or for BIDesigner.
                return IsUltimate || IsReports || IsDesigner;
            }
        }

        public bool IsUltimateOrDashboardsOrDesigner
        {
            get
            {
                return IsUltimate || IsDashboards || IsDesigner;
            }
        }

        public bool IsUltimateOrFormsOrDesigner
        {
            get
            {
                return IsUltimate || IsForms || IsDesigner;
            }
        }

        public bool IsUltimateOrAppsOrDesigner
        {
            get
            {
                return IsUltimate || IsApps || IsDesigner;
            }
        }

        public bool IsReports
        {
            get
            {
                // The reports family is these ten platform idents; the Dashboards, Forms and Apps
                // families below list their own idents, with none of the ten among them.
                return Ident == StiDeveloperProductIdent.Flex ||
                    Ident == StiDeveloperProductIdent.Java ||
                    Ident == StiDeveloperProductIdent.Js ||
                    Ident == StiDeveloperProductIdent.Net ||
                    Ident == StiDeveloperProductIdent.Php ||
                    Ident == StiDeveloperProductIdent.Python ||
                    Ident == StiDeveloperProductIdent.Silverlight ||
                    Ident == StiDeveloperProductIdent.Web ||
                    Ident == StiDeveloperProductIdent.WinRt ||
                    Ident == StiDeveloperProductIdent.Wpf;
            }
        }

        public bool IsDashboards
        {
            get
            {
                // Six dashboards idents, one per platform listed here.
                return Ident == StiDeveloperProductIdent.DashboardsJs ||
                    Ident == StiDeveloperProductIdent.DashboardsWeb ||
                    Ident == StiDeveloperProductIdent.DashboardsWin ||
                    Ident == StiDeveloperProductIdent.DashboardsAngular ||
                    Ident == StiDeveloperProductIdent.DashboardsPhp ||
                    Ident == StiDeveloperProductIdent.DashboardsPython;
            }
        }

        public bool IsForms
        {
            get
            {
                // Four forms idents.
                return Ident == StiDeveloperProductIdent.FormsJs ||
                    Ident == StiDeveloperProductIdent.FormsWeb ||
                    Ident == StiDeveloperProductIdent.FormsWin ||
                    Ident == StiDeveloperProductIdent.FormsPhp;
            }
        }

        public bool IsApps
        {
            get
            {
                // Four apps idents.
                return Ident == StiDeveloperProductIdent.AppsJs ||
                    Ident == StiDeveloperProductIdent.AppsWeb ||
                    Ident == StiDeveloperProductIdent.AppsWin ||
                    Ident == StiDeveloperProductIdent.AppsPhp;
            }
        }

        public bool IsBI
        {
            get
            {
                // Eight idents count as BI, and all five cloud idents from IsCloud are among them,
                // so every cloud product is also a BI product.
                return Ident == StiDeveloperProductIdent.BIDesigner ||
                    Ident == StiDeveloperProductIdent.BIDesktop ||
                    Ident == StiDeveloperProductIdent.BIServer ||
                    Ident == StiDeveloperProductIdent.BICloud ||
                    Ident == StiDeveloperProductIdent.CloudReports ||
                    Ident == StiDeveloperProductIdent.CloudDashboards ||
                    Ident == StiDeveloperProductIdent.CloudForms ||
                    Ident == StiDeveloperProductIdent.CloudApps;
            }
        }

        public bool IsCloud
        {
            get
            {
                return Ident == StiDeveloperProductIdent.BICloud ||
                    Ident == StiDeveloperProductIdent.CloudReports ||
                    Ident == StiDeveloperProductIdent.CloudDashboards ||
                    Ident == StiDeveloperProductIdent.CloudForms ||
                    Ident == StiDeveloperProductIdent.CloudApps;
            }
        }

        /// <summary>
        /// Sets the starting values: a single-license, enabled Net product without source code and
        /// with the Basic BI license.
        /// </summary>
        public StiDeveloperProduct()
        {
            Ident = StiDeveloperProductIdent.Net;
            License = StiDeveloperLicense.Single;
            BILicense = StiBILicense.Basic;
            SourceCode = StiDeveloperSourceCode.No;
            Enabled = true;
        }


        public override string ToString()
        {
            // Returns the enum name, e.g. "Net" for a newly constructed product.
            return Ident.ToString();
        }
    }

    #endregion
}
