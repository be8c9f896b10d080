namespace Stimulsoft.Base
{
    /// <summary>
    /// What a file data connector reads: the content of the file (the report server hands the bytes of its file
    /// items), with the options of its format in the derived classes.
    /// </summary>
    public abstract class StiFileDataOptions
    {
        #region Properties
        public byte[] Content { get; set; }
        #endregion

        #region Constructors
        protected StiFileDataOptions(byte[] content)
        {
            this.Content = content;
        }
        #endregion
    }
}
