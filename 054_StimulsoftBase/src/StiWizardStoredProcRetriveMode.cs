/*
 * Stored-procedure retrieve modes numbered from 1, so the default value of 0 matches no member.
 */
namespace Stimulsoft.Base;

public enum StiWizardStoredProcRetriveMode
{
    All = 1,
    ParametersOnly = 2
}
