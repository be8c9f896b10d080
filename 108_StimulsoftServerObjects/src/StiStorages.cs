/*
 * Describes cloud storage connections, each turning its stored properties into a connection string
 * through GetConnectionString. The Dropbox, Google Drive and SharePoint classes join their
 * properties into "key=value" pairs separated by "; ". The OneDrive class returns its stored
 * authorization text unchanged.
 */
using Stimulsoft.Base;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    #region StiCloudStorage
    /// <summary>
    /// Abstract, so each storage supplies its own string format.
    /// </summary>
    public abstract class StiCloudStorage : StiConnection
    {
        #region Methods
        public abstract string GetConnectionString();
        #endregion
    }
    #endregion

    #region StiDropboxCloudStorage
    public class StiDropboxCloudStorage : StiCloudStorage
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.DropboxCloudStorage;
            }
        }
        
        /// <summary>
        /// DefaultValue(null) matches what an auto-property holds anyway, so no initializer is
        /// needed.
        /// </summary>
        [DefaultValue(null)]
        public string ApiKey { get; set; }

        [DefaultValue(null)]
        public string AppSecret { get; set; }

        [DefaultValue(null)]
        public string UserToken { get; set; }

        [DefaultValue(null)]
        public string UserSecret { get; set; }
        #endregion
        
        #region Methods
        public override string GetConnectionString()
        {
            // Null properties interpolate as empty text: with ApiKey "a" and the rest null, the
            // result is "apptoken=a; appsecret=; sessiontoken=; sessionsecret=". Values are
            // inserted without escaping.
            return $"apptoken={ApiKey}; appsecret={AppSecret}; sessiontoken={UserToken}; sessionsecret={UserSecret}";
        }
        #endregion
    }
    #endregion

    #region StiGoogleDriveCloudStorage
    public class StiGoogleDriveCloudStorage : StiCloudStorage
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.GoogleDriveCloudStorage;
            }
        }

        [DefaultValue(null)]
        public string Login { get; set; }

        [DefaultValue(null)]
        public string Password { get; set; }
        #endregion

        #region Methods
        public override string GetConnectionString()
        {
            // Same pattern with two pairs, login then password.
            return $"login={Login}; password={Password}";
        }
        #endregion
    }
    #endregion

    #region StiOneDriveCloudStorage
    public class StiOneDriveCloudStorage : StiCloudStorage
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.OneDriveCloudStorage;
            }
        }

        /// <summary>
        /// Holds the whole connection string for this storage.
        /// </summary>
        [DefaultValue(null)]
        public string AuthString { get; set; }
        #endregion

        #region Methods
        public override string GetConnectionString()
        {
            // Returned as stored, so a null AuthString yields null.
            return AuthString;
        }
        #endregion
    }
    #endregion

    #region StiSharePointCloudStorage
    public class StiSharePointCloudStorage : StiCloudStorage
    {
        #region Properties
        public override StiConnectionIdent Ident
        {
            get
            {
                return StiConnectionIdent.SharePointCloudStorage;
            }
        }


        /// <summary>
        /// All four parts default to null and show up as empty values when unset.
        /// </summary>
        [DefaultValue(null)]
        public string ServerName { get; set; }

        [DefaultValue(null)]
        public string DomainName { get; set; }

        [DefaultValue(null)]
        public string Login { get; set; }

        [DefaultValue(null)]
        public string Password { get; set; }
        #endregion

        #region Methods
        public override string GetConnectionString()
        {
            // Four pairs, in the order server, domain, login, password.
            return $"server={ServerName}; domain={DomainName}; login={Login}; password={Password}";
        }
        #endregion
    }
    #endregion
}
