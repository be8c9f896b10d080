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
    // How the Avalonia viewer resizes its pictures.
    Scaling,
    Downsampling
}
