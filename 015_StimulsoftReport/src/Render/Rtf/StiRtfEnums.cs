/*
 * Internal enums that model RTF document settings: units, character sets, alignments, image blip
 * types, line spacing, borders, tabs, list separators and view kinds.
 */
namespace Stimulsoft.Report.Render.Rtf;

/// <summary>
/// The first member of each enum here has the value 0, so an unset field holds that member (Null in
/// this case).
/// </summary>
internal enum StiCellMarginUnit
{
    Null,
    Twips
}

internal enum StiCharacterSet
{
    Ansi,
    Mac,
    Pc,
    Pca
}

internal enum StiHorizontalAlignment
{
    Left,
    Center,
    Right
}

/// <summary>
/// This is a separate type from the public StiImageType in Stimulsoft.Report.Helpers. Inside this
/// namespace the unqualified name resolves to this one.
/// </summary>
internal enum StiImageType
{
    Emfblip,
    Pngblip,
    Jpegblip,
    Macpict,
    Pmmetafile,
    Wmetafile,
    Dibitmap,
    Wbitmap
}

internal enum StiLineSpacingType
{
    Single,
    OneAndHalf,
    Double,
    AtLeast,
    Exactly,
    Multiple
}

internal enum StiRowLeftOffsetType
{
    Auto,
    Dxa,
    Nil,
    Pct
}

internal enum StiRowWidthUnit
{
    Null,
    Auto,
    Percentage,
    Twips
}

/// <summary>
/// The values run from 0 to 26 in order. For example, Dash is 8 and Engrave is 26, so inserting a
/// member shifts every value after it.
/// </summary>
internal enum StiRtfBorderStyle
{
    SingleThickness,
    DoubleThickness,
    Shadowed,
    Double,
    Dotted,
    Dashed,
    Hairline,
    Inset,
    Dash,
    DotDash,
    DotDotDash,
    Outset,
    Triple,
    ThickThinSmall,
    ThinThickSmall,
    ThinThickThinSmall,
    ThickThinMedium,
    ThinThickMedium,
    ThinThickThinMedium,
    ThickThinLarge,
    ThinThickLarge,
    ThinThickThinLarge,
    Wavy,
    DoubleWavy,
    Striped,
    Emboss,
    Engrave
}

internal enum StiRtfLevelTextFollowsCharacter
{
    Tab,
    Space,
    Nothing
}

internal enum StiRtfTabAlignment
{
    Left,
    Center,
    Right,
    Decimal
}

internal enum StiTextHorizontalAlignment
{
    Left,
    Center,
    Right,
    Width
}

internal enum StiVerticalAlignment
{
    Top,
    Center,
    Bottom
}

internal enum StiViewkind
{
    None,
    PageLayout,
    Outline,
    MasterDocument,
    Normal,
    OnlineLayout
}
