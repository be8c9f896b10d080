#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiCompilationAccess
    {
        /// <summary>
        /// Allow is zero; Ask and Deny sit at two and three.
        /// </summary>
        Allow,

        ForceInterpretation,

        Ask,

        Deny
    }
}
