namespace Stimulsoft.Accounts.Wpf.NuGet
{
    /// <summary>
    /// Plain holder for one dependency of a package: the dependency id and its version range as
    /// text.
    /// </summary>
    public class CydeRoageDependency

    {
        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public string ID { get; set; }

        /// <summary>
        /// Gets the version spec. (Like: 1.2.3,x.y.z-beta9527,2010.x or 2010.*+12345)
        /// </summary>
        /// <value>The version spec.</value>
        public string VersionSpec { get; set; }
    }
}
