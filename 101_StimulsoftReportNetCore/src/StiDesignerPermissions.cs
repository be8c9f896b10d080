/*
 * Bit-valued permissions without [Flags]: ModifyView is 4 | 8 = 12, and All is 15.
 */
namespace Stimulsoft.Report.NetCore
{
    public enum StiDesignerPermissions
    {
        None = 0,
        Create = 1,
        Delete = 2,
        Modify = 4,
        View = 8,
        ModifyView = 12,
        All = 15
    }
}
