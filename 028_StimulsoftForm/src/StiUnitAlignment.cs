/*
 * Unit placement as prefix or suffix, optionally inside and spaced, with the values 0 to 5.
 */
namespace Stimulsoft.Form;

public enum StiUnitAlignment 
{
    Prefix = 0,
    Suffix = 1,
    PrefixInside = 2,
    PrefixInsideSpace = 3,
    SuffixInside = 4,
    SuffixInsideSpace = 5
}
