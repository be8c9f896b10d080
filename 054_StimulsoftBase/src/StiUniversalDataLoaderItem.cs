namespace Stimulsoft.Base
{
    /// <summary>
    /// A file that StiUniversalDataLoader loaded: its name (without extension), which names its table, and its content.
    /// </summary>
    public class StiUniversalDataLoaderItem
    {
        #region Properties
        public string Name { get; }

        public byte[] Array { get; }
        #endregion

        #region Constructors
        public StiUniversalDataLoaderItem(string name, byte[] array)
        {
            this.Name = name;
            this.Array = array;
        }
        #endregion
    }
}
