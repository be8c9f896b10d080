/*
 * Sets up server connections that always use the static CloudAddress. Each constructor passes that
 * address to the base connection, and one of them can also log in with a user name and password.
 */
namespace Stimulsoft.Server.Connect
{
    public class StiCloudConnection : StiServerConnection
    {
        #region Properties
        /// <summary>
        /// This is read when each connection is constructed, so changing it only affects
        /// connections created afterwards.
        /// </summary>
        public static string CloudAddress { get; set; } = "https://cloud.vendor.example"; 
        #endregion

        #region Constructors
        public StiCloudConnection() : base(CloudAddress)
        {

        }

        public StiCloudConnection(string userName, string password) : base(CloudAddress, userName, password)
        {

        }
        #endregion
    }
}
