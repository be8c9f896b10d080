namespace Stimulsoft.Base
{
    /// <summary>
    /// The code pages of dBase files: the language driver byte of a file's header and the code page it stands for
    /// (CodePageCodes[index, 0] and [index, 1]); the first entry, 0, takes the code page the file names.
    /// </summary>
    public static class StiDBaseHelper
    {
        #region Fields
        public static readonly int[,] CodePageCodes =
        {
            { 0x00, 0 },
            { 0x01, 437 },
            { 0x02, 850 },
            { 0x03, 1252 },
            { 0x04, 10000 },
            { 0x64, 852 },
            { 0x65, 866 },
            { 0x66, 865 },
            { 0x67, 861 },
            { 0x6A, 737 },
            { 0x6B, 857 },
            { 0x78, 950 },
            { 0x79, 949 },
            { 0x7A, 936 },
            { 0x7B, 932 },
            { 0x7C, 874 },
            { 0xC8, 1250 },
            { 0xC9, 1251 },
            { 0xCA, 1254 },
            { 0xCB, 1253 },
            { 0xCC, 1257 }
        };

        public static readonly string[] CodePageNames =
        {
            "Default",
            "437 U.S. MS-DOS",
            "850 International MS-DOS",
            "1252 Windows ANSI",
            "10000 Standard Macintosh",
            "852 Eastern European MS-DOS",
            "866 Russian MS-DOS",
            "865 Nordic MS-DOS",
            "861 Icelandic MS-DOS",
            "737 Greek MS-DOS",
            "857 Turkish MS-DOS",
            "950 Chinese (Big5)",
            "949 Korean",
            "936 Chinese (PRC)",
            "932 Japanese",
            "874 Thai",
            "1250 Eastern European Windows",
            "1251 Russian Windows",
            "1254 Turkish Windows",
            "1253 Greek Windows",
            "1257 Baltic Windows"
        };
        #endregion

        #region Methods
        /// <summary>
        /// Returns the code page of a language driver byte; 0 where the byte names none listed.
        /// </summary>
        public static int GetCodePage(int languageDriver)
        {
            for (var index = 1; index < CodePageCodes.GetLength(0); index++)
            {
                if (CodePageCodes[index, 0] == languageDriver)
                    return CodePageCodes[index, 1];
            }
            return 0;
        }

        /// <summary>
        /// Reads the table of the content of a .dbf file in the code page (0: the one the file names), at most
        /// maxDataRows rows (none or 0: all).
        /// </summary>
        public static System.Data.DataTable GetTable(byte[] content, int codePage, int? maxDataRows = null)
        {
            var options = new StiDBaseOptions(content, codePage) { MaxDataRows = maxDataRows.GetValueOrDefault() };
            return StiDBaseConnector.Get().ReadTable(StiFileItemTable.DefaultDBaseTableName, content, options);
        }
        #endregion
    }
}
