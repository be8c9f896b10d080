namespace Stimulsoft.Base
{
    /// <summary>
    /// The base of all data connectors: names the kind of data, the driver package it needs and the
    /// connection string it works with.
    /// </summary>
    public abstract class StiDataConnector
    {
        #region Properties
        public abstract StiConnectionIdent ConnectionIdent { get; }

        public abstract StiConnectionOrder ConnectionOrder { get; }

        public abstract string Name { get; }

        public string ConnectionString { get; set; }

        /// <summary>
        /// True when the driver that the connector needs can be loaded.
        /// </summary>
        public abstract bool IsAvailable { get; }

        /// <summary>
        /// The NuGet packages that bring the driver, or null when the driver comes with .NET.
        /// </summary>
        public virtual string[] NuGetPackages => null;

        public virtual string NuGetVersion => null;

        /// <summary>
        /// The name of a driver that is installed outside NuGet, or null.
        /// </summary>
        public virtual string DriverName => null;

        public virtual string DriverDownloadUrl => null;
        #endregion

        #region Methods
        public abstract string GetSampleConnectionString();

        /// <summary>
        /// The connectors that serve the same kind of data with other drivers; by default only this
        /// one.
        /// </summary>
        public virtual StiDataConnector[] GetFamilyConnectors()
        {
            return new[] { this };
        }

        /// <summary>
        /// Forgets what was found out about the driver, so it is looked for again, for example after
        /// it was downloaded.
        /// </summary>
        public virtual void ResetSettings()
        {
        }
        #endregion

        #region Constructors
        protected StiDataConnector(string connectionString = null)
        {
            this.ConnectionString = connectionString;
        }
        #endregion
    }
}
