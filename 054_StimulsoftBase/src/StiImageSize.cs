namespace Stimulsoft.Base;

/// <summary>
/// Image size choice; Normal is zero and therefore the default.
/// </summary>
public enum StiImageSize
{
    Normal,
    OneHalf,
    Double,
    Size16,
    Size24,
    Size32,
    Small,
    Default,
    Medium,
    Large
}
