/*
 * Shows currency as a symbol (0, the default) or as a code (1).
 */
namespace Stimulsoft.Form;

public enum StiDisplayCurrencyAs
{
    Symbol = 0,
    Code = 1,
}
