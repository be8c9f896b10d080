/*
 * Places a label left, right or on top. Numbering starts at 1, so the default 0 matches no member.
 */
namespace Stimulsoft.Form;

public enum StiLabelAlignment 
{
    Left = 1,
    Right = 2,
    Top = 3
}
