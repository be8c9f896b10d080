/*
 * Line styles solid, dash and dot with the implicit values 0 to 2, so Solid is the default.
 */
namespace Stimulsoft.Form;

public enum StiLineStyle
{
    Solid,
    Dash,
    Dot,
}
