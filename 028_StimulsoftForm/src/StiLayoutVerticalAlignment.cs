/*
 * Vertical layout alignment in which Stretch is 0 and is therefore the default value.
 */
namespace Stimulsoft.Form;

public enum StiLayoutVerticalAlignment
{
    Stretch = 0,
    Top = 1,
    Center = 2,
    Bottom = 3,
}
