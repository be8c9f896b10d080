namespace Stimulsoft.Base
{
    /// <summary>
    /// An Excel file: its content, and whether the first row of each sheet holds the column names.
    /// </summary>
    public class StiExcelOptions : StiFileDataOptions
    {
        #region Properties
        public bool FirstRowIsHeader { get; set; }
        #endregion

        #region Constructors
        public StiExcelOptions(byte[] content, bool firstRowIsHeader) : base(content)
        {
            this.FirstRowIsHeader = firstRowIsHeader;
        }
        #endregion
    }
}
