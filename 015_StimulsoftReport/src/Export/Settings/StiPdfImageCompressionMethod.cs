namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// How the images of a PDF file are compressed: as JPEG (DCT) or without loss (Flate).
    /// </summary>
    public enum StiPdfImageCompressionMethod
    {
        Jpeg = 1,
        Flate = 2
    }
}
