using System.IO;
using Newtonsoft.Json;
using Stimulsoft.Base;
using Stimulsoft.Base.Server;

namespace Stimulsoft.Accounts.Wpf
{
    /// <summary>
    /// The signed-in user of the account, kept between starts in the account file
    /// (StiAccountHelper.GetAccountInfoPath), encrypted as StiUserInfo reads it back.
    /// </summary>
    public class StiAccountUser : IStiAccountUser
    {
        #region Properties
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string UserName { get; set; }

        public string UserKey { get; set; }

        public string SessionKey { get; set; }

        public string GoogleDriveEmail { get; set; }

        public byte[] Picture { get; set; }

        public bool Activated { get; set; }

        public bool Expired { get; set; }

        public StiDesignerSpecification DesignerSpecification { get; set; }

        /// <summary>
        /// When the account was made (the server's user).
        /// </summary>
        public System.DateTime Created { get; set; }

        /// <summary>
        /// When this session was opened (the sign-in).
        /// </summary>
        public System.DateTime SessionDate { get; set; }

        /// <summary>
        /// The server's day count of the user (its trial days).
        /// </summary>
        public int Days { get; set; }

        /// <summary>
        /// A user that is not remembered is signed out at the next start (StiUserInfo.CheckRememberMeLogout).
        /// </summary>
        public bool RememberMe { get; set; }
        #endregion

        #region Methods
        public void SaveToFile()
        {
            var path = StiAccountHelper.GetAccountInfoPath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, StiEncryption.Encrypt(JsonConvert.SerializeObject(this), ""));
        }
        #endregion
    }
}
