namespace Stimulsoft.Base
{
    /// <summary>
    /// What the dBase reader reads: a .dbf file or a folder of them, in a code page (0: the one each file names),
    /// at most MaxDataRows rows a table (0: all).
    /// </summary>
    public class StiDBaseOptions : StiFileDataOptions
    {
        #region Properties
        public string PathData { get; set; }

        public int CodePage { get; set; }

        public int MaxDataRows { get; set; }
        #endregion

        #region Constructors
        public StiDBaseOptions(byte[] content, int codePage) : base(content)
        {
            this.CodePage = codePage;
        }

        public StiDBaseOptions(string pathData, int codePage) : base(null)
        {
            this.PathData = pathData;
            this.CodePage = codePage;
        }
        #endregion
    }
}
