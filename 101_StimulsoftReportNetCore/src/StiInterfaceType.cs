/*
 * Auto is zero, so an unset value means Auto.
 */
namespace Stimulsoft.Report.NetCore
{
    public enum StiInterfaceType
    {
        Auto = 0,
        Mouse = 1,
        Touch = 2,
        Mobile = 3
    }
}
