namespace Stimulsoft.Report
{
    /// <summary>
    /// The formats a rendered report is exported to. The numbers are sparse and stored, so a new
    /// member takes a number of its own.
    /// </summary>
    public enum StiExportFormat
    {
        None = 0,
        Pdf = 1,
        Xps = 2,
        Html = 32,
        Rtf = 4,
        Text = 5,
        Excel = 6,
        ExcelXml = 7,
        ExcelBinary = 8,
        Csv = 17,
        Dbf = 9,
        Xml = 10,
        Dif = 11,
        Sylk = 12,
        Mht = 13,
        Excel2007 = 14,
        Word2007 = 15,
        Ppt2007 = 16,
        Odt = 18,
        Ods = 19,
        Json = 20,
        Image = 21,
        ImageBmp = 22,
        ImageGif = 23,
        ImageJpeg = 24,
        ImagePcx = 25,
        ImagePng = 26,
        ImageTiff = 27,
        ImageEmf = 28,
        ImageSvg = 29,
        ImageSvgz = 30,
        HtmlTable = 33,
        HtmlSpan = 34,
        HtmlDiv = 35,
        Html5 = 36,
        Html4 = 37,
        Word = 40,
        PowerPoint = 41,
        Data = 42,
        DashboardSvg = 43,
        Document = 1000
    }
}
