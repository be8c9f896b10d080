namespace Stimulsoft.Base
{
    /// <summary>
    /// A CSV file: its content, code page (0 for UTF-8) and separator (a comma where none is given).
    /// </summary>
    public class StiCsvOptions : StiFileDataOptions
    {
        #region Properties
        public int CodePage { get; set; }

        public string Separator { get; set; }
        #endregion

        #region Constructors
        public StiCsvOptions(byte[] content, int codePage, string separator) : base(content)
        {
            this.CodePage = codePage;
            this.Separator = separator;
        }
        #endregion
    }
}
