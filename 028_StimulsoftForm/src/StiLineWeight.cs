/*
 * Three line weights with the implicit values 0 to 2, so Thin is the default.
 */
namespace Stimulsoft.Form;

public enum StiLineWeight
{
    Thin,
    Normal,
    Thick,
}
