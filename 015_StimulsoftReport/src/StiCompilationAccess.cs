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

        Deny,

        /// <summary>
        /// The names the V2 designer's calculation mode rows give the settings (aliases): compile at once, ask first.
        /// </summary>
        Access = Allow,

        Enable = Allow,

        Question = Ask
    }
}
