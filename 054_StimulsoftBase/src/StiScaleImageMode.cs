namespace Stimulsoft.Base;

/// <summary>
/// Default is zero, so an unset mode means Default, not Grayscale.
/// </summary>
public enum StiScaleImageMode
{
    Default,
    Grayscale,
    Normal,
    None,
    NoScale,
    Fit,
    FitImage,
    SmoothingHigh,

    /// <summary>
    /// Fitted into the image control, keeping the proportions.
    /// </summary>
    FitProportional,

    /// <summary>
    /// Always shown at the scaled size of the picture.
    /// </summary>
    Always,

    // How the Avalonia viewer resizes its pictures.
    Scaling,
    Downsampling,
    FitSize,
    Auto,

    // Scaled by the screen's horizontal DPI (the accounts' NuGet window logo).
    UsingDpiX,

    // The V3 designer's pictures: scaled to the box (its menu's info page), stretched without keeping the ratio (the
    // simple image editor's buttons), shown with the theme's brightness (the group condition window's pages).
    Scale,
    IgnoreRatio,
    Brightness,

    // Scaled to the box's height, keeping the ratio (the V3 designer's save-to-cloud page).
    RatioHeight,

    // The picture of the size that the screen's DPI scale takes (the V2 wizard's empty filter page).
    GetImageIndexFromDpiScale
}
