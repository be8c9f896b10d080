/*
 * Number kind, either decimal (0, the default) or currency (1).
 */
namespace Stimulsoft.Form;

public enum StiNumberType 
{
    Decimal,
    Currency,
}
