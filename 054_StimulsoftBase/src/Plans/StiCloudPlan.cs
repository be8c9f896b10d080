namespace Stimulsoft.Base.Plans
{
    /// <summary>
    /// The limits of one cloud plan; the tiers in StiCloudPlans override what differs from the tier
    /// below them.
    /// </summary>
    public abstract class StiCloudPlan
    {
        #region Consts
        /// <summary>
        /// One thousand, as StiCloudConsts.K.
        /// </summary>
        protected const int T = StiCloudConsts.K;

        /// <summary>
        /// The resource size of the trial, taken from StiCloudConsts.
        /// </summary>
        protected const int DefaultResourceSize = StiCloudConsts.Trial.MaxResourceSize;
        #endregion

        #region Properties
        public abstract StiPlanIdent Ident { get; }

        public abstract string Name { get; }

        public abstract bool IsBI { get; }

        public abstract bool AllowDatabases { get; }

        public abstract bool AllowDataTransformation { get; }

        public abstract bool AllowWhiteLabel { get; }

        public abstract int MaxAIChatTokens { get; }

        public abstract int MaxDataRows { get; }

        /// <summary>
        /// In bytes.
        /// </summary>
        public abstract int MaxFileSize { get; }

        /// <summary>
        /// Null means no limit.
        /// </summary>
        public abstract int? MaxItems { get; }

        public abstract int MaxReportPages { get; }

        public abstract int MaxRefreshes { get; }

        public abstract int MaxResources { get; }

        /// <summary>
        /// In bytes.
        /// </summary>
        public abstract int MaxResourceSize { get; }

        /// <summary>
        /// Null means no limit.
        /// </summary>
        public abstract int? MaxUsers { get; }

        /// <summary>
        /// Null means no limit.
        /// </summary>
        public abstract int? MaxViewers { get; }
        #endregion

        #region Methods.Static
        /// <summary>
        /// The plan of the older cloud plan idents: an expired or trial workspace has the trial's limits, a personal
        /// one the single plan's, a business one the team plan's, and the paid sets (reports, dashboards, storages and
        /// their monthly payments) the enterprise plan's.
        /// </summary>
        public static StiCloudPlan GetPlan(StiCloudPlanIdent ident)
        {
            switch (ident)
            {
                case StiCloudPlanIdent.Expired:
                case StiCloudPlanIdent.Trial:
                    return new StiCloudPlans.Trial();

                case StiCloudPlanIdent.Personal:
                    return new StiCloudPlans.Single();

                case StiCloudPlanIdent.Business:
                    return new StiCloudPlans.Team();

                default:
                    return new StiCloudPlans.Enterprise();
            }
        }
        #endregion
    }
}
