// Stand-in: the Azure cloud role environment (Microsoft.WindowsAzure.ServiceRuntime), from which the server reads its
// settings when it runs as an Azure cloud role. No registry serves it and this machine is no cloud role: every setting
// answers empty (null), so the role loader falls back to the defaults it gives.
namespace Microsoft.WindowsAzure.ServiceRuntime
{
    public static class RoleEnvironment
    {
        public static string GetConfigurationSettingValue(string configurationSettingName)
        {
            return null;
        }
    }
}
