using System;

namespace Stimulsoft.Base.Server
{
    /// <summary>
    /// The user of the signed-in account: identity, session and designer profile.
    /// </summary>
    public interface IStiAccountUser
    {
        #region Properties
        string FirstName { get; set; }

        string LastName { get; set; }

        string UserName { get; set; }

        string UserKey { get; set; }

        string SessionKey { get; set; }

        string GoogleDriveEmail { get; set; }

        byte[] Picture { get; set; }

        bool Activated { get; set; }

        bool Expired { get; set; }

        StiDesignerSpecification DesignerSpecification { get; set; }

        /// <summary>
        /// When the account was made; the trial's days count from it.
        /// </summary>
        DateTime Created { get; set; }

        /// <summary>
        /// The trial's days (0 when there is no trial).
        /// </summary>
        int Days { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Stores the user so that the next start finds it.
        /// </summary>
        void SaveToFile();
        #endregion
    }
}
