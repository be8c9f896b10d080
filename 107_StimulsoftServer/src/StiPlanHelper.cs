/*
 * Maps the server's licence plan ident to a concrete StiPlan object. Each lookup starts from
 * StiServerLicenseKey.GetPlan(). GetPlan(StiPlanIdent?) turns each known ident into a new instance
 * of the matching StiServerPlans class, and IsBI asks that instance whether it is a BI plan.
 */
using Stimulsoft.Base.Plans;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public abstract class StiPlanHelper
    {
        /// <summary>
        /// Compares the raw licence ident, so Free returns false here even though GetPlan treats
        /// Free as the BI trial.
        /// </summary>
        internal static bool IsTrialPlan()
        {
            return StiServerLicenseKey.GetPlan() == StiPlanIdent.BITrial;
        }

        internal static bool IsBI()
        {
            // Builds a new plan object on each call.
            var plan = GetPlan();
            return plan != null && plan.IsBI;
        }

        /// <summary>
        /// Passes the licence ident to the other overload, so a server with no key resolves to the
        /// BI trial plan.
        /// </summary>
        public static StiPlan GetPlan(string workspaceKey = null)
        {
            return GetPlan(StiServerLicenseKey.GetPlan());
        }

        /// <summary>
        /// A null ident (or Free, no licence) falls back to the BI trial plan; an ident with no case below throws rather
        /// than returning null.
        /// </summary>
        public static StiPlan GetPlan(StiPlanIdent? ident)
        {
            // No licence key gives Free (StiServerLicenseKey.GetPlan): the server then runs as the BI trial.
            if (ident == null || ident == StiPlanIdent.Free)
                ident = StiPlanIdent.BITrial;

            if (ident != null)
            {
                // Server and BI idents map one to one to plan classes; for example, ServerTeam25
                // gives StiServerPlans.Team25.
                switch ((StiPlanIdent)ident)
                {
                    case StiPlanIdent.BITrial:
                        return new StiServerPlans.BITrial();

                    #region Server

                    case StiPlanIdent.ServerTeam5:
                        return new StiServerPlans.Team5();

                    case StiPlanIdent.ServerTeam10:
                        return new StiServerPlans.Team10();

                    case StiPlanIdent.ServerTeam25:
                        return new StiServerPlans.Team25();

                    case StiPlanIdent.ServerTeam50:
                        return new StiServerPlans.Team50();

                    case StiPlanIdent.ServerBusiness:
                        return new StiServerPlans.Business();

                    case StiPlanIdent.ServerEnterprise:
                        return new StiServerPlans.Enterprise();

                    case StiPlanIdent.ServerWorldWide:
                        return new StiServerPlans.WorldWide();

                    #endregion

                    #region BI

                    case StiPlanIdent.BISingle:
                        return new StiServerPlans.BISingle();

                    case StiPlanIdent.BITeam:
                        return new StiServerPlans.BITeam();

                    case StiPlanIdent.BISite:
                        return new StiServerPlans.BISite();

                    case StiPlanIdent.BIWorldWide:
                        return new StiServerPlans.BIWorldWide();

                        #endregion
                }
            }

            throw StiNotRecognizedException
                .Get(ident);
        }
    }
}
