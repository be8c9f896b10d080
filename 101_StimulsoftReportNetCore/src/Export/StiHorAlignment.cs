/*
 * Alignments numbered from one; zero, the default, is not a member.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiHorAlignment
    {
        Left = 1,
        Center = 2,
        Right = 3
    }
}
