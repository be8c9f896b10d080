using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Plans;
using Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Plan features and counts for the cloud; a null maximum count means the shown code sets no
    /// value for that limit.
    /// </summary>
    public class StiQuota : StiObject
    {
        #region Properties

        /// <summary>
        /// Allows to use the white label feature. 
        /// </summary>
        public virtual bool AllowWhiteLabel { get; set; }

        /// <summary>
        /// Allows to use the scheduler feature. 
        /// </summary>
        public virtual bool AllowSchedulers { get; set; }

        /// <summary>
        /// Allows to use the report compilation feature.
        /// </summary>
        public bool AllowReportCompilation { get; set; }

        /// <summary>
        /// Allows to use report engine feature.
        /// </summary>
        public bool AllowReportEngine { get; set; }

        /// <summary>
        /// ECI Mode for QR codes.
        /// </summary>
        public StiQRCodeECIMode QRCodeECIMode { get; set; }

        /// <summary>
        /// Plan ident.
        /// </summary>
        public StiPlanIdent PlanIdent { get; set; }

        /// <summary>
        /// The name of the plan.
        /// </summary>
        public string PlanName { get; set; }

        /// <summary>
        /// The maximum number of workspaces that can be created in the cloud.
        /// </summary>
        public int? MaxWorkspacesCount { get; set; }

        /// <summary>
        /// The number of workspaces currently used in the cloud.
        /// </summary>
        public int UsedWorkspacesCount { get; set; }

        /// <summary>
        /// The maximum number of users that can be created in the cloud.
        /// </summary>
        public int? MaxUsersCount { get; set; }

        /// <summary>
        /// The number of users currently used in the cloud.
        /// </summary>
        public int UsedUsersCount { get; set; }

        /// <summary>
        /// The number of creators currently used in the cloud.
        /// </summary>
        public int UsedCreatorsCount { get; set; }

        /// <summary>
        /// The maximum number of creators that can be created in the cloud.
        /// </summary>
        public int AvailableCreatorsCount { get; set; }

        #endregion

        #region Ctor
        
        /// <summary>
        /// Creates a new instance of the StiQuota object.
        /// </summary>
        public StiQuota()
        {
        }

        #endregion
    }
}
