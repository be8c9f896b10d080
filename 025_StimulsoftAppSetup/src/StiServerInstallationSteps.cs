/*
 * Installer steps with explicit values: Home 0, Settings 1, Install 2.
 */
namespace Stimulsoft.App.Setup
{
    public enum StiServerInstallationSteps
    {
        Home = 0,
        Settings = 1,
        Install = 2,
    }
}
