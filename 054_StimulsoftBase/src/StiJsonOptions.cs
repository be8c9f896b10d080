namespace Stimulsoft.Base
{
    /// <summary>
    /// A JSON file: its content.
    /// </summary>
    public class StiJsonOptions : StiFileDataOptions
    {
        #region Constructors
        public StiJsonOptions(byte[] content) : base(content)
        {
        }
        #endregion
    }
}
