/*
 * GUI styles made of three Office 2007 color variants and older Office looks; Default is 0.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiGuiStyle
    {
        Default,

        Office2007Blue,

        Office2007Black,

        Office2007Silver,

        Office2003,

        OfficeXP
    }
}
