/*
 * Calculation modes: Compilation (0, the default) or Interpretation.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiCalculationMode
    {
        Compilation,

        Interpretation
    }
}
