/*
 * Selects whether the toolbox tabs are added or removed.
 */
namespace Stimulsoft.Install
{
    public enum ToolboxTabAction
    {
        Install = 0,
        Uninstall = 1,
    }
}
