/*
 * Chooses between the current value and a custom one. Numbering starts at 1, so the default 0 is
 * undefined.
 */
namespace Stimulsoft.Form;

public enum StiDateTimeBoxValueChoise 
{
    Current = 1,
    Custom = 2,
}
