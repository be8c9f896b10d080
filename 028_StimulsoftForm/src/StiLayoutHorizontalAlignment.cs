/*
 * Horizontal layout alignment in which Stretch is 0 and is therefore the default value.
 */
namespace Stimulsoft.Form;

public enum StiLayoutHorizontalAlignment
{
    Stretch = 0,
    Left = 1,
    Center = 2,
    Right = 3,
}
