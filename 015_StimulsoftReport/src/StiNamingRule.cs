/*
 * Naming rules: Simple (0, the default) or Advanced.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiNamingRule
    {
        Simple,

        Advanced
    }
}
