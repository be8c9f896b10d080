/*
 * Pairs a package ID with a version specification string as two settable properties.
 */
namespace Stimulsoft.Accounts.Wpf
{
    public class CydeRoageDependency
    {
        public string ID { get; set; }

        public string VersionSpec { get; set; }
    }
}
