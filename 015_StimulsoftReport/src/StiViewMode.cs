/*
 * View modes: Normal (0, the default) or PageBreakPreview.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiViewMode
    {
        Normal,

        PageBreakPreview
    }
}
