using System;

namespace Stimulsoft.Server.Objects
{
    /// <summary>
    /// Record of a blocked license key, with its creation time set to UTC when it is constructed.
    /// </summary>
    public class StiLicenseKeyBlacklistContainer : Base.StiKeyObject
    {
        #region Properties
        /// <summary>
        /// Gets or sets the email of blocked license key.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets the workspace key of blocked license key.
        /// </summary>
        public string WorkspaceKey { get; set; }

        /// <summary>
        /// Gets or sets the description of blocked license key.
        /// </summary>
        public string? Description { get; set; }

        /// <summary>
        /// Gets or sets the date when license key was blocked.
        /// </summary>
        public DateTime Created { get; set; }
        #endregion

        #region Constructor
        public StiLicenseKeyBlacklistContainer()
        {
            this.Created = DateTime.UtcNow;
        }
        #endregion
    }
}
