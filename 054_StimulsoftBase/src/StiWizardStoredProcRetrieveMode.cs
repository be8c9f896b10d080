/*
 * Matches StiWizardStoredProcRetriveMode member for member, so a cast between the two keeps the
 * values 1 and 2.
 */
namespace Stimulsoft.Base;

public enum StiWizardStoredProcRetrieveMode
{
    All = StiWizardStoredProcRetriveMode.All,
    ParametersOnly = StiWizardStoredProcRetriveMode.ParametersOnly
}
