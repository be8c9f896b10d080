/*
 * Five pen dash patterns with the implicit values 0 to 4, so Solid is the default.
 */
namespace Stimulsoft.Form;

public enum StiPenStyle 
{
    Solid,
    Dash,
    Dot,
    DashDot,
    DashDotDot,
}
