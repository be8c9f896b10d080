/*
 * Reads a workspace's developer product records through the table named "Developer-Products" and
 * derives three values from that set: the cloud billing plan flags, a workspace status, and the
 * number of creators allowed. Each derived value comes from a fresh fetch by workspace key, so
 * nothing is cached between calls. The plan and status methods walk ordered rules where the first
 * matching rule wins. The creator count adds fixed per-license amounts and falls back to the BI
 * trial plan's user limit when the sum is zero.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Plans;
using Stimulsoft.Server.Objects;
using System.Net.Http;
using Newtonsoft.Json;
using Devart.Data.MySql;

namespace Stimulsoft.Server
{
    internal class StiDeveloperProducts
    {
        #region Static

        private static TableClass table;

        /// <summary>
        /// Created on the first read of Table and reused after that.
        /// </summary>
        public static TableClass Table => table ?? (table = new TableClass());

        #endregion

        #region Methods

        internal class TableClass : StiTable<StiDeveloperProduct>
        {
            #region override

            public override string Name => "Developer-Products";
            #endregion

            #region Methods

            public List<StiDeveloperProduct> FetchAll()
            {
                return PriviVel.SelectQuery(this).FetchAll<StiDeveloperProduct>().ToList();
            }

            public List<StiDeveloperProduct> FetchAll(string workspaceKey)
            {
                return PriviVel.SelectQuery(this).Where("WorkspaceKey", workspaceKey).FetchAll<StiDeveloperProduct>().ToList();
            }

            public void DeleteAll(string workspaceKey)
            {
                PriviVel.DeleteQuery(this).Where("WorkspaceKey", workspaceKey).Execute();
            }

            public bool ExistsActive(string workspaceKey)
            {
                // An empty key answers false without querying.
                if (workspaceKey.IsEmptyKey())
                    return false;

                return FetchAll(workspaceKey).Any(p => p.IsActive);
            }

            /// <summary>
            /// Gets an identificator of the cloud billing plan.
            /// </summary>
            /// <returns>Identificator of the cloud billing plan.</returns>
            public StiCloudPlanIdent GetCloudPlanIdent(string workspaceKey)
            {
                // An empty key is treated like a workspace with no products.
                if (workspaceKey.IsEmptyKey())
                    return StiCloudPlanIdent.Personal;

                var products = FetchAll(workspaceKey);
                // if there are no products in the workspace then return a personal plan identificator.
                if (products == null || !products.Any())
                    return StiCloudPlanIdent.Personal;
                // if all the products are inactive then return an expired cloud plan identificator.
                if (products.All(p => !p.IsActive))
                    return StiCloudPlanIdent.Expired;

                // get cloud plan
                if (products.All(p => !p.IsCloud))
                {
                    // Desktop-only workspaces get Personal plus Reports and/or Dashboards,
                    // depending on which product kinds are present.
                    var pl = StiCloudPlanIdent.Personal;

                    // ultimate && reports
                    if (products.Any(p => p.IsUltimateOrReportsOrDesigner))
                        pl |= StiCloudPlanIdent.Reports;

                    // ultimate && dashboards
                    if (products.Any(p => p.IsUltimateOrDashboardsOrDesigner))
                        pl |= StiCloudPlanIdent.Dashboards;

                    return pl;
                }

                var plan = StiCloudPlanIdent.Personal;

                // Each of the three blocks picks the highest tier present for one billing period
                // (Business over Professional over Standard), and the periods combine; for
                // example, a Professional monthly Reports product plus a Business Yearly product
                // gives ReportsMonthPaymentProfessional | ReportsYearPaymentBusiness.
                if (products.Any(p => p.BILicense == StiBILicense.Business && p.Ident == StiDeveloperProductIdent.Reports))
                    plan |= StiCloudPlanIdent.ReportsMonthPaymentBusiness;
                else if (products.Any(p => p.BILicense == StiBILicense.Professional && p.Ident == StiDeveloperProductIdent.Reports))
                    plan |= StiCloudPlanIdent.ReportsMonthPaymentProfessional;
                else if (products.Any(p => p.BILicense == StiBILicense.Standard && p.Ident == StiDeveloperProductIdent.Reports))
                    plan |= StiCloudPlanIdent.ReportsMonthPaymentStandart;

                if (products.Any(p => p.BILicense == StiBILicense.Business && p.Ident == StiDeveloperProductIdent.Yearly))
                    plan |= StiCloudPlanIdent.ReportsYearPaymentBusiness;
                else if (products.Any(p => p.BILicense == StiBILicense.Professional && p.Ident == StiDeveloperProductIdent.Yearly))
                    plan |= StiCloudPlanIdent.ReportsYearPaymentProfessional;
                else if (products.Any(p => p.BILicense == StiBILicense.Standard && p.Ident == StiDeveloperProductIdent.Yearly))
                    plan |= StiCloudPlanIdent.ReportsYearPaymentStandart;

                if (products.Any(p => p.BILicense == StiBILicense.Business && p.Ident == StiDeveloperProductIdent.Lifetime))
                    plan |= StiCloudPlanIdent.ReportsLifetimeBusiness;
                else if (products.Any(p => p.BILicense == StiBILicense.Professional && p.Ident == StiDeveloperProductIdent.Lifetime))
                    plan |= StiCloudPlanIdent.ReportsLifetimeProfessional;
                else if (products.Any(p => p.BILicense == StiBILicense.Standard && p.Ident == StiDeveloperProductIdent.Lifetime))
                    plan |= StiCloudPlanIdent.ReportsLifetimeStandart;

                return plan;
            }

            /// <summary>
            /// The checks run in order: no products gives License, then any active one gives
            /// Active, then all disabled gives Disabled, otherwise Expiried; unlike
            /// GetCloudPlanIdent, an empty key is not short-circuited.
            /// </summary>
            public StiWorkspaceStatusType GetProductsStatus(string workspaceKey)
            {
                var prds = PriviVel.SelectQuery(this).Where("WorkspaceKey", workspaceKey).FetchAll<StiDeveloperProduct>().ToList();
                if (prds.Count == 0)
                    return StiWorkspaceStatusType.License;

                if (prds.Any(p => p.IsActive))
                    return StiWorkspaceStatusType.Active;

                if (prds.All(p => !p.Enabled))
                    return StiWorkspaceStatusType.Disabled;

                return StiWorkspaceStatusType.Expiried;
            }

            /// <summary>
            /// An explicit MaxDevelopers always overrides the per-license amount; for example, a
            /// cloud Professional product without MaxDevelopers plus a desktop Designer product
            /// gives 4 + 1 = 5.
            /// </summary>
            public int? GetAvailableCreatorsCount(string workspaceKey)
            {
                var products = FetchAll(workspaceKey);

                var usersByPlan = 0;

                foreach (var p in products)
                {
                    if (p.IsCloud)
                    {
                        // Cloud products are counted by BI license tier: Personal and Standard
                        // give 1, Professional 4, Business 15.
                        if (p.MaxDevelopers != null)
                            usersByPlan += p.MaxDevelopers.Value;

                        else if (p.BILicense == StiBILicense.Personal)
                            usersByPlan += 1;

                        else if (p.BILicense == StiBILicense.Standard)
                            usersByPlan += 1;

                        else if (p.BILicense == StiBILicense.Professional)
                            usersByPlan += 4;

                        else if (p.BILicense == StiBILicense.Business)
                            usersByPlan += 15;
                    }
                    else
                    {
                        // Desktop products are counted by developer license, and a Dashboards or
                        // Ultimate product without MaxDevelopers ends the loop with null,
                        // discarding the sum so far.
                        if (p.MaxDevelopers != null)
                            usersByPlan += p.MaxDevelopers.Value;

                        else if (p.License == StiDeveloperLicense.Designer)
                            usersByPlan += 1;

                        else if (p.License == StiDeveloperLicense.Reports)
                            usersByPlan += 4;

                        else if (p.License == StiDeveloperLicense.Dashboards)
                            return null;

                        else if (p.License == StiDeveloperLicense.Ultimate)
                            return null;
                    }
                }

                var maxUsers = new StiServerPlans.BITrial().MaxUsers;
                // A zero total, whether from no products or from products with no matching
                // license, returns the BI trial user limit instead.
                return usersByPlan == 0 ? maxUsers : usersByPlan;
            }
            #endregion
        }
        #endregion
    }
}
