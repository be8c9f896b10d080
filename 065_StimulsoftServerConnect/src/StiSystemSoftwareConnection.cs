/*
 * Asks the server for software release information and for a product license, each through one
 * command sent over the shared server connection. Every async method only runs its synchronous
 * counterpart on the thread pool and returns the same value.
 */
namespace Stimulsoft.Server.Connect
{
    public class StiSystemSoftwareConnection
    {
        #region Constructor
        internal StiSystemSoftwareConnection(StiServerConnection connection)
        {
            this.connection = connection;
        }
        #endregion

        #region Fields
        private StiServerConnection connection;
        #endregion

        #region Actions
        /// <summary>
        /// Gets system information asynchronously.
        /// </summary>
        public async System.Threading.Tasks.Task<Objects.StiSoftwareRelease> GetAsync()
        {
            // Runs About on the thread pool and passes its release object through unchanged.
            var result = await System.Threading.Tasks.Task.Run(() => { return this.About(); });
            return result;
        }

        /// <summary>
        /// Gets system information.
        /// </summary>
        public Objects.StiSoftwareRelease About()
        {
            var commandResult = new Objects.StiSoftwareCommands.About();

            commandResult = this.connection.RunCommand(commandResult) as Objects.StiSoftwareCommands.About;

            // The value is read from the command object that RunCommand returns, cast back to
            // About.
            return commandResult.ResultSoftware;
        }
        #endregion

        #region Licenses
        /// <summary>
        /// Gets stimulsoft product license.
        /// </summary>
        /// <param name="format">Format of license.</param>
        /// <param name="type">License type.</param>
        public async System.Threading.Tasks.Task<byte[]> GetLicenseAsync(Objects.StiLicenseFormat format = Objects.StiLicenseFormat.KeyBase64, Objects.StiLicenseType type = Objects.StiLicenseType.Full)
        {
            var result = await System.Threading.Tasks.Task.Run(() => { return this.GetLicense(format, type); });
            return result;
        }

        /// <summary>
        /// Gets stimulsoft product license.
        /// </summary>
        /// <param name="format">Format of license.</param>
        /// <param name="type">License type.</param>
        public byte[] GetLicense(Objects.StiLicenseFormat format = Objects.StiLicenseFormat.KeyBase64, Objects.StiLicenseType type = Objects.StiLicenseType.Full)
        {
            // Format and Type default to KeyBase64 and Full. Revision is always set to Net, so
            // callers cannot choose it here.
            var commandResult = new Objects.StiSoftwareCommands.GetLicense
            {
                Format = format,
                Type = type,
                Revision = Objects.StiCommandRevision.Net
            };

            // The returned object is cast back to GetLicense so its result field can be read.
            commandResult = this.connection.RunCommand(commandResult) as Objects.StiSoftwareCommands.GetLicense;

            // The license comes back as raw bytes in the requested format, and nothing here
            // decodes or checks it.
            return commandResult.ResultLicense;
        }
        #endregion
    }
}
