/*
 * Groups system-level connections. Its only member, Software, is built once in the constructor and
 * shares the server connection passed in.
 */
namespace Stimulsoft.Server.Connect
{
    public class StiSystemConnection
    {
        #region Properties
        /// <summary>
        /// Gets the connection for working with licenses.
        /// </summary>
        public StiSystemSoftwareConnection Software { get; private set; }
        #endregion

        #region Methods
        internal StiSystemConnection(StiServerConnection connection)
        {
            this.Software = new StiSystemSoftwareConnection(connection);
        }
        #endregion
    }
}
