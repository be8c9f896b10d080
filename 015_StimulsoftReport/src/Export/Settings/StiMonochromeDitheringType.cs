namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// How a monochrome image gives the shades of gray: a plain threshold, the error diffusion of
    /// Floyd and Steinberg, or an ordered (Bayer) pattern.
    /// </summary>
    public enum StiMonochromeDitheringType
    {
        None = 1,
        FloydSteinberg = 2,
        Ordered = 3
    }
}
