/*
 * Pass counts: SinglePass (0, the default) or DoublePass.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiNumberOfPass
    {
        SinglePass,

        DoublePass
    }
}
