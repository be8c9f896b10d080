/*
 * Groups the developer-area clients behind one object. The constructor builds one client each for
 * builds, files, releases, products, search and server activations, and all six share the same
 * server connection. The properties have private setters, so each client stays the same instance
 * for the lifetime of this object.
 */
namespace Stimulsoft.Server.Connect
{
    public class StiDeveloperConnection
    {
        #region Properties
        public StiDeveloperBuildConnection Builds { get; private set; }

        public StiDeveloperFileConnection Files { get; private set; }

        public StiDeveloperProductConnection Products { get; private set; }

        public StiDeveloperReleaseConnection Releases { get; private set; }        

        public StiDeveloperServerActivationConnection ServerActivations { get; private set; }

        public StiDeveloperSearchConnection Search { get; private set; }

        #endregion

        /// <summary>
        /// Only code in the same assembly can create this object, supplying the connection that all
        /// six clients use.
        /// </summary>
        internal StiDeveloperConnection(StiServerConnection connection)
        {
            this.Builds = new StiDeveloperBuildConnection(connection);
            this.Files = new StiDeveloperFileConnection(connection);
            this.Releases = new StiDeveloperReleaseConnection(connection);
            this.Products = new StiDeveloperProductConnection(connection);
            this.Search = new StiDeveloperSearchConnection(connection);
            this.ServerActivations = new StiDeveloperServerActivationConnection(connection);
        }
    }
}
