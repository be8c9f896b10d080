/*
 * Script languages: CSharp (0, the default), VB, or JS.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiReportLanguageType
    {
        CSharp,

        VB,

        JS
    }
}
