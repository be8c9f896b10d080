namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The code pages of the DBF export; the value of each is the number of its code page.
    /// NoDefine writes no code page into the file (and the text as Windows ANSI).
    /// </summary>
    public enum StiDbfCodePages
    {
        NoDefine = 0,
        Default = 0,
        USDOS = 437,
        Mazovia = 620,
        GreekDOS = 737,
        InternationalDOS = 850,
        EasternEuropeanDOS = 852,
        IcelandicDOS = 861,
        NordicDOS = 865,
        RussianDOS = 866,
        KamenickyDOS = 895,
        TurkishDOS = 857,
        EasternEuropeanWindows = 1250,
        RussianWindows = 1251,
        WindowsANSI = 1252,
        GreekWindows = 1253,
        TurkishWindows = 1254,
        StandardMacintosh = 10000,
        GreekMacintosh = 10006,
        RussianMacintosh = 10007,
        EasternEuropeanMacintosh = 10029
    }
}
