/*
 * Defines the cloud subscription tiers as a chain of nested classes, each deriving from the one
 * before it: Trial, Developer, Single, Team and Enterprise. Each class overrides only the limits
 * and flags that differ from its parent. Any value a tier does not state comes from the nearest
 * ancestor that does. A tier's limits are read through the StiCloudPlan properties on an instance
 * of its class.
 */
using System;

namespace Stimulsoft.Base.Plans
{
    public static class StiCloudPlans
    {
        #region Trial
        /// <summary>
        /// Trial is the root of the chain, so its values are the fallback for every later tier that
        /// does not override them.
        /// </summary>
        public class Trial : StiCloudPlan
        {
            public override StiPlanIdent Ident => StiPlanIdent.CloudTrial;

            public override string Name => "Trial";

            /// <summary>
            /// This is an auto-property with an initializer, unlike the expression-bodied overrides
            /// elsewhere; Developer replaces it with a getter that returns 5.
            /// </summary>
            public override int MaxResources { get; } = 3;

            public override bool AllowDatabases => false;

            public override bool AllowDataTransformation => false;

            public override bool AllowWhiteLabel => false;

            public override int MaxAIChatTokens => 150000;

            public override int MaxDataRows => 5000;

            /// <summary>
            /// 5242880 is 5 × 1024 × 1024, and the other size limits follow the same pattern:
            /// 10485760 is 10 × 1024 × 1024, and 26214400 is 25 × 1024 × 1024.
            /// </summary>
            public override int MaxFileSize => 5242880;

            public override int? MaxItems => 20;

            public override int MaxReportPages => 20;

            public override int MaxRefreshes => 500;

            public override int MaxResourceSize => DefaultResourceSize;

            public override int? MaxUsers => 1;

            /// <summary>
            /// This returns null rather than a number; Team restates the same null, so its override
            /// changes nothing.
            /// </summary>
            public override int? MaxViewers => null;

            public override bool IsBI => true;
        }
        #endregion

        #region Developer
        /// <summary>
        /// Developer still inherits AllowWhiteLabel false, MaxUsers 1 and MaxViewers null from
        /// Trial.
        /// </summary>
        public class Developer : Trial
        {
            public override StiPlanIdent Ident => StiPlanIdent.CloudDeveloper;

            public override string Name => "Developer";

            public override bool AllowDatabases => true;

            public override bool AllowDataTransformation => true;

            public override int MaxAIChatTokens => 1000000;

            public override int MaxDataRows => 10000;

            public override int MaxFileSize => 10485760;

            /// <summary>
            /// Returning null replaces Trial's limit of 20 for Developer and every tier derived
            /// from it.
            /// </summary>
            public override int? MaxItems => null;

            public override int MaxReportPages => 50;

            public override int MaxRefreshes => T;

            public override int MaxResources => 5;

            public override int MaxResourceSize => 4194304;

            /// <summary>
            /// Developer is the only tier with IsBI false; Single sets it back to true, and Team
            /// and Enterprise inherit that.
            /// </summary>
            public override bool IsBI => false;
        }
        #endregion

        #region Single
        /// <summary>
        /// Single keeps Developer's AllowDatabases, AllowDataTransformation and null MaxItems.
        /// </summary>
        public class Single : Developer
        {
            public override StiPlanIdent Ident => StiPlanIdent.CloudSingle;

            public override string Name => "Single";

            public override int MaxAIChatTokens => 1500000;

            public override int MaxDataRows => 20000;

            /// <summary>
            /// This is the same value Developer returns, so removing this override would not change
            /// Single.
            /// </summary>
            public override int MaxFileSize => 10485760;

            public override int MaxReportPages => 100;

            public override int MaxRefreshes => 3000;

            public override int MaxResources => 10;

            public override int MaxResourceSize => 5242880;

            public override bool IsBI => true;
        }
        #endregion

        #region Team
        /// <summary>
        /// Team is the first tier to allow white labelling, and it keeps Single's MaxResources of
        /// 10.
        /// </summary>
        public class Team : Single
        {
            public override StiPlanIdent Ident => StiPlanIdent.CloudTeam;

            public override string Name => "Team";

            public override bool AllowWhiteLabel => true;

            public override int MaxAIChatTokens => 3000000;

            public override int MaxDataRows => 50000;

            public override int MaxFileSize => 15728640;

            public override int MaxRefreshes => 10000;

            public override int MaxReportPages => 200;

            public override int MaxResourceSize => 10485760;

            public override int? MaxUsers => 4;

            public override int? MaxViewers => null;
        }
        #endregion

        #region Enterprise
        /// <summary>
        /// Enterprise inherits white labelling, MaxResources 10 and MaxResourceSize 10485760 from
        /// Team, and it overrides only the limits below.
        /// </summary>
        public class Enterprise : Team
        {
            public override StiPlanIdent Ident => StiPlanIdent.CloudEnterprise;

            public override string Name => "Enterprise";

            public override int MaxAIChatTokens => 10000000;

            public override int MaxDataRows => 100000;

            public override int MaxFileSize => 26214400;

            public override int MaxRefreshes => 30000;

            public override int MaxReportPages => 500;

            public override int? MaxUsers => 15;
        }
        #endregion
    }
}
