/*
 * Three horizontal alignments with the implicit values 0, 1 and 2, so Left is the default.
 */
namespace Stimulsoft.Form;

public enum StiHorizontalAlignment
{
    Left,
    Center,
    Right,
}
