/*
 * Eleven implicitly numbered image formats, so Bmp is zero and Wmf is ten.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum ImageFormat
    {
        Bmp,
        Emf,
        Exif,
        Gif,
        Guid,
        Icon,
        Jpeg,
        MemoryBmp,
        Png,
        Tiff,
        Wmf
    }
}
