/*
 * Standard GUI styles, numbered from Default (0) through OfficeXP (3).
 */
namespace Stimulsoft.Report
{
    public enum StiGuiStandardStyle
    {
        Default,

        Office2007,

        Office2003,

        OfficeXP
    }
}
