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
    // The sizes the designer's pictures ask for.
    Auto,
    ExtraMedium,
    Medium,
    Middle,
    Large,
    Large2X,
    Size16x16,
    Size24x24,
    Size32x32,
    Size36,
    Size48x48,
    Bitmap20,
    // The big pictures of the WPF designer's ribbon.
    Big,
    // The small buttons of the dashboard editors.
    ExtraSmall,
    // The math formula pieces' buttons (50 by 50).
    Size50x50,
    // The big status picture of the server controller's tab.
    Size128,
    Default = Normal,
    // The full size (100 %), as the WPF designer's pictures name it.
    Size100 = Normal,
    // No size asked for: the picture at its own (normal) size.
    NotSet = Normal
}
