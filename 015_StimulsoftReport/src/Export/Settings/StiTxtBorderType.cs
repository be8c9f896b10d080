namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The characters with which the text export draws borders: +, - and | (Simple), or the
    /// single or double box-drawing characters of Unicode.
    /// </summary>
    public enum StiTxtBorderType
    {
        Simple = 1,
        UnicodeSingle = 2,
        UnicodeDouble = 3
    }
}
