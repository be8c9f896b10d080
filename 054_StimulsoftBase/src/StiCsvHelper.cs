namespace Stimulsoft.Base
{
    /// <summary>
    /// The code pages that the connection forms of CSV (and dBase) files offer: the codes and their names, item i
    /// of one standing for item i of the other. Code 0 is the default (UTF-8, as the CSV database reads it).
    /// </summary>
    public static class StiCsvHelper
    {
        #region Properties
        public static int[] CodePageCodes { get; } =
        {
            0, 65001, 1200, 1250, 1251, 1252, 1253, 1254, 1255, 1256, 1257, 1258,
            437, 850, 866, 28591, 20866, 932, 936, 949, 950
        };

        public static string[] CodePageNames { get; } =
        {
            "Default", "Unicode (UTF-8)", "Unicode (UTF-16)", "Central European (Windows)", "Cyrillic (Windows)",
            "Western European (Windows)", "Greek (Windows)", "Turkish (Windows)", "Hebrew (Windows)", "Arabic (Windows)",
            "Baltic (Windows)", "Vietnamese (Windows)", "OEM United States", "Western European (DOS)", "Cyrillic (DOS)",
            "Western European (ISO)", "Cyrillic (KOI8-R)", "Japanese (Shift-JIS)", "Chinese Simplified (GB2312)",
            "Korean", "Chinese Traditional (Big5)"
        };
        #endregion
    }
}
