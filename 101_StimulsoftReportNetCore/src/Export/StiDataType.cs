/*
 * Data types numbered from one, so the default zero names no member.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiDataType
    {
        Csv = 1,
        Dbf = 2,
        Dif = 3,
        Sylk = 4,
        Xml = 5
    }
}
