namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The compression of a TIFF file; Default leaves the choice to the encoder, CCITT3 and CCITT4
    /// hold black and white images only.
    /// </summary>
    public enum StiTiffCompressionScheme
    {
        Default = 1,
        LZW = 2,
        CCITT3 = 3,
        CCITT4 = 4,
        Rle = 5,
        None = 6
    }
}
