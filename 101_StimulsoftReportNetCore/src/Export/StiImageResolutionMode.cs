/*
 * Resolution modes numbered one to three; zero names no member.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiImageResolutionMode
    {
        Exactly = 1,
        NoMoreThan = 2,
        Auto = 3
    }
}
