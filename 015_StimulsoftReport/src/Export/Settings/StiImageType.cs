namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The file formats of the image export.
    /// </summary>
    public enum StiImageType
    {
        Bmp = 1,
        Gif = 2,
        Jpeg = 3,
        Pcx = 4,
        Png = 5,
        Tiff = 6,
        Emf = 7,
        Svg = 8,
        Svgz = 9
    }
}
